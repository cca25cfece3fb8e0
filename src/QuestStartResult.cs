/// <summary>
/// クエスト開始(StartQuest / MatchStartQuest / StartRaidBattle)の結果
/// </summary>
[System.Serializable]
public class QuestStartResult
{
	public string instanceId;	// このプレイの番号（終了時に送る）
	public QuestCooper helperList;	// 助っ人（協力プレイでは相手）
}
