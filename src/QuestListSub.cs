/// <summary>
/// 協力クエストの一覧の子 (CoopQuestListSub)。list_index が親の QuestList
/// </summary>
[System.Serializable]
public class QuestListSub : QuestInfo
{
	public string list_index;
	public int quest_id;
	public string name;
	public int stamina;
}
