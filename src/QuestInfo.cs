/// <summary>
/// クエスト関連データの共通部分（index で master と transaction を対応させる）
/// </summary>
[System.Serializable]
public class QuestInfo : ISetting
{
	public string index { get; set; }
}
