/// <summary>
/// 協力クエストの一覧の一行: 親 (QuestList) と子 (QuestListSub) の組
/// </summary>
public class QuestDataCombine
{
	public QuestList list;
	public QuestListSub sub;
}
