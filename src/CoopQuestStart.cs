using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 協力クエスト開始 (MatchStartQuest)。結果の helperList が相手
/// </summary>
public class LoadJsons_CoopQuestStart : LoadJsons_QuestStartBase< JsonData_CoopQuestStart >
{
	public int map_id, part_id, quest_id, select_deck;
	public string partner_ids;	// 相手の gameuserId

	public override string getMyApiName( ){
		return ApiTarget.Name.MatchStartQuest.ToString( );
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
}

public class JsonData_CoopQuestStart : LitJson.JsonData { }
