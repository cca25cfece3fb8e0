/// <summary>
/// 大乱闘（レイド）画面のイベントの共通部分
/// </summary>
public class APEvent_Lobby_RaidBattleBase : APEvent_Lobby_ChildBase
{
	protected static RaidBossInstanceInfo selected;	// 一覧で選んだボス (チーム選択で戦う)

	/// 大乱闘のトップへ戻る（ボスがもう居ない・期間外のとき）
	public static void GoBackTop()
	{
		changeState(typeof(LLState_Lobby_RaidBattle));
	}
}
