/*
 * Sends the end-of-quest request with ids from the current quest telegram, plus the clear flag and
 * money from the battle. The parsed reward goes into a static field that getQuestEndResult
 * returns. Awake clears that field, so a read before the response gives null. OnLoad reports a
 * clear only when both response codes are zero and the battle was cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// クエスト終了 (EndQuest)。QuestResult の読み込みで追加され、送る値は今の Quest とバトルから集める
/// </summary>
public class LoadJsons_QuestEnd : ILoadJsonUserNlib< JsonData_QuestEndDummy, QuestEndResult >
{
	static QuestEndResult result;

	public static QuestEndResult getQuestEndResult( ){
		return result;
	}

	public override string getMyApiName( ){
		return ApiTarget.Name.EndQuest.ToString( );
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		QuestCheckTelegram telegram = Quest.getInstance().questtelegram;
		BattleSystem battle = SystemBase<BattleSystem>.Instance;
		Dictionary<string, object> post = new Dictionary<string,object>();
		post.Add( "instance_id", telegram.QuestStartResultData != null ? telegram.QuestStartResultData.instanceId : "" );
		post.Add( "map_id", telegram.mapid );
		post.Add( "part_id", telegram.partid );
		post.Add( "quest_id", telegram.questid );
		// With no battle running, the quest is sent as not cleared with zero money.
		post.Add( "is_clear", battle != null && battle.IsClear ? 1 : 0 );
		post.Add( "money", battle != null ? battle.GetMoney : 0 );	// バトル中に拾ったお金
		return post;
	}

	public override void Awake ()
	{
		base.Awake ();
		result = null;
	}

	public override void setParams<T> (T val)
	{
		json = val as JsonData_QuestEndDummy;
		// The response is turned back into JSON text and mapped onto QuestEndResult.
		result = JsonMapper.ToObject<QuestEndResult>( json.ToJson( ) );
	}

	public override void OnLoad ()
	{
		base.OnLoad ();
		BattleSystem battle = SystemBase<BattleSystem>.Instance;
		if ( response_container.result_code == 0 && response_container.data_status == 0 && battle != null && battle.IsClear )
		{
			FiveRocksManager.SendQuestClear( Quest.getInstance().questtelegram );
		}
	}
}

/// 報酬と、反映後のユーザーの累計
[System.Serializable]
public class QuestEndResult
{
	public int get_exp, get_money;
	public int exp, money;
}
