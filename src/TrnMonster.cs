/// <summary>
/// 所持モンスター（インベントリの一行。GetInventoryList の data はキーが userInventoryId）
/// </summary>
[System.Serializable]
public class TrnMonster : ISetting
{
	public string userInventoryId;
	public string inventoryId;	// MstMonster のID
	public int level;
	public int limitBreak;	// 限界突破の回数
	public int awakeRank, awakeLevel;	// 覚醒のランクとレベル
	public bool isNew;	// 初めて手に入れた種類
}
