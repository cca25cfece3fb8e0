/// <summary>
/// 協力クエスト開始 (MatchStartQuest)。結果の helperList が相手
/// </summary>
public class LoadJsons_CoopQuestStart : LoadJsons_QuestStartBase< JsonData_CoopQuestStart >
{
	public override string getMyApiName( ){
		return ApiTarget.Name.MatchStartQuest.ToString( );
	}
}

public class JsonData_CoopQuestStart : LitJson.JsonData { }
