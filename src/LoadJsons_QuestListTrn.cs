/*
 * Requests one map's quest list by posting map_id. It also declares QuestListTrn, the per-quest
 * row that the reply maps into.
 */
using System.Collections.Generic;

/// <summary>
/// マップ（カテゴリ）のクエストの一覧 (GetQuestList)。エリア選択ポップアップが map_id を入れて読む
/// </summary>
public class LoadJsons_QuestListTrn : ILoadJsonUserNlib< JsonData_QuestListTrn, QuestListTrn >
{
	/// <summary>
	/// Posted unchanged; getNlibPostParameter reads it each time it builds the post.
	/// </summary>
	public int map_id;

	public override string getMyApiName( ){
		return ApiTarget.Name.GetQuestList.ToString( );
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		Dictionary<string, object> post = new Dictionary<string,object>();
		post.Add( "map_id", map_id );
		return post;
	}
}

public class JsonData_QuestListTrn : LitJson.JsonData { }

/// <summary>
/// ユーザーから見たクエスト一つ（スタミナ・クリア済み）
/// </summary>
[System.Serializable]
public class QuestListTrn : QuestInfo
{
	/// <summary>
	/// Public get/set properties, so the JSON mapper can fill each value by its name.
	/// </summary>
	public int map_id { get; set; }
	public int part_id { get; set; }
	public int quest_id { get; set; }
	public string name { get; set; }
	public int stamina { get; set; }
	public bool cleared { get; set; }
}
