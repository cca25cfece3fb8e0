/// <summary>
/// 協力クエストのチュートリアル
/// </summary>
public class QuestCoopTutorial
{
	/// <summary>
	/// 協力チュートリアルの進行 (BackGroundFrame のセーブに保存)
	/// </summary>
	public class CoopTutorialLog : ISavedata
	{
		public int isTutorialStep { get; set; }
		public bool isTutorialGuest { get; set; }
	}
}
