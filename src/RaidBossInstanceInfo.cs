/// <summary>
/// 大乱闘（レイド）のボス1体の情報
/// </summary>
[System.Serializable]
public class RaidBossInstanceInfo
{
	public int instanceId;
	public bool isOwn;	// 自分が出したボス
	/// <summary>
	/// Map, part and quest ids of the boss's quest, in QuestCheckTelegram's order.
	/// </summary>
	public int mapId, partId, questId;
	public string questName;
}
