using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// クエスト開始 (StartQuest)。LLState_QuestCheck が値を入れて結果を待つ
/// </summary>
public class LoadJsons_QuestStart : LoadJsons_QuestStartBase< JsonData_QuestStart >
{
	public int map_id, part_id, quest_id, select_deck;
	public string partner_ids;	// 助っ人の gameuserId

	public override string getMyApiName( ){
		return ApiTarget.Name.StartQuest.ToString( );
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

public class JsonData_QuestStart : LitJson.JsonData { }
