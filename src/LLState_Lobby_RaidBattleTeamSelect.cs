/// <summary>
/// 大乱闘のチーム選択 (RaidBattle のサブステート)。戻るキーで大乱闘のトップへ
/// </summary>
public class LLState_Lobby_RaidBattleTeamSelect : LLState_Lobby_Base<Lobby_RaidBattleTeamSelect>
{
	public LLState_Lobby_RaidBattleTeamSelect(bool startup_setactive = true) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		// Back goes to the raid top without requesting an information window, unlike PresentBox's
		// return to Home.
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_RaidBattle));
	}
}
