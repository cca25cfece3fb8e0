/*
 * Shared base for quest start loaders. It posts map, part, quest, partners and deck, and setParams
 * maps the reply into a static QuestStartResult. Because the field is static in a generic class,
 * each TJson has its own copy. Awake clears it, so getQuestStartResult gives null until this
 * start's reply arrives.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// クエスト開始 API の共通部分：応答の data を QuestStartResult にして持つ。
/// 送るのは StartQuest と MatchStartQuest のもの (レイドは自分のものを送る)
/// </summary>
public abstract class LoadJsons_QuestStartBase<TJson> : ILoadJsonUserNlib< TJson, QuestStartResult > where TJson : JsonData
{
	static QuestStartResult result;

	public int map_id, part_id, quest_id, select_deck;
	public string partner_ids;	// 助っ人・協力の相手の gameuserId

	/// 今回の開始結果（未到着は null）
	public static QuestStartResult getQuestStartResult( ){
		return result;
	}

	public override void Awake ()
	{
		base.Awake ();
		result = null;
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		Dictionary<string, object> post = new Dictionary<string,object>();
		post.Add( "map_id", map_id );
		post.Add( "part_id", part_id );
		post.Add( "quest_id", quest_id );
		post.Add( "partner_ids", partner_ids );
		post.Add( "select_deck", select_deck );
		return post;
	}

	public override void setParams<T> (T val)
	{
		json = val as TJson;
		result = JsonMapper.ToObject<QuestStartResult>( json.ToJson( ) );
	}
}
