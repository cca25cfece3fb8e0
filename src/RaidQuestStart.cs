/*
 * Raid battle start request that inherits the quest-start handling and supplies its own API name
 * and post body. The four m fields must be set before the post is built, because
 * getNlibPostParameter reads them as they stand.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 大乱闘（レイド）バトル開始 (StartRaidBattle)
/// </summary>
public class LoadJsons_RaidQuestStart : LoadJsons_QuestStartBase< JsonData_RaidQuestStart >
{
	public int mInstanceId;	// ボス
	public int mSelectDeck;
	public int mLoseSoul;	// 使う戦意
	public string mPartnerIds;

	public override string getMyApiName( ){
		return ApiTarget.Name.StartRaidBattle.ToString( );
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		Dictionary<string, object> post = new Dictionary<string,object>();
		post.Add( "instance_id", mInstanceId );
		post.Add( "select_deck", mSelectDeck );
		post.Add( "lose_soul", mLoseSoul );
		post.Add( "partner_ids", mPartnerIds );
		return post;
	}
}

public class JsonData_RaidQuestStart : LitJson.JsonData { }
