/// <summary>
/// 所持モンスター（インベントリの一行。GetInventoryList の data はキーが userInventoryId）
/// </summary>
[System.Serializable]
public class TrnMonster : ISetting
{
	public string userInventoryId;
	public string inventoryId;	// MstMonster のID
	public int level;
	public bool isNew;	// 初めて手に入れた種類
}
