/// <summary>
/// クエスト開始 (StartQuest)。LLState_QuestCheck が値を入れて結果を待つ
/// </summary>
public class LoadJsons_QuestStart : LoadJsons_QuestStartBase< JsonData_QuestStart >
{
	/// <summary>
	/// Only the API name is overridden; the rest is inherited from LoadJsons_QuestStartBase.
	/// </summary>
	public override string getMyApiName( ){
		return ApiTarget.Name.StartQuest.ToString( );
	}
}

public class JsonData_QuestStart : LitJson.JsonData { }
