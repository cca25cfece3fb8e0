/// <summary>
/// 協力クエストの一覧のマスタ (Data/CoopQuestList.json)
/// </summary>
public class LoadJsons_CoopQuestList : ILoadJsonUserDefault<QuestList>
{
	protected override string getMyFileName()
	{
		// Swaps the default file name so QuestList rows load from this file.
		return "CoopQuestList";
	}
}
