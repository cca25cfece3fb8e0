/// <summary>
/// 協力クエストの一覧の行 (CoopQuestList)。マップとパートを持ち、その中のクエストは QuestListSub
/// </summary>
[System.Serializable]
public class QuestList : QuestInfo
{
	public int map_id;
	public int part_id;
	public string name;
}
