/// <summary>
/// 協力クエストの一覧の子のマスタ (Data/CoopQuestListSub.json)
/// </summary>
public class LoadJsons_CoopQuestListSub : ILoadJsonUserDefault<QuestListSub>
{
	/// <summary>
	/// The file name is overridden so QuestListSub records are read from CoopQuestListSub.
	/// </summary>
	protected override string getMyFileName()
	{
		return "CoopQuestListSub";
	}
}
