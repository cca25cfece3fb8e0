/// <summary>
/// 最後に選んだ協力クエスト (index は QuestListSub の index)
/// </summary>
[System.Serializable]
public class QuestLastInfo : QuestInfo
{
}
