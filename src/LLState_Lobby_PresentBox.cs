/// <summary>
/// プレゼントボックス (Home のサブステート)。戻るキーで Home へ
/// </summary>
public class LLState_Lobby_PresentBox : LLState_Lobby_Base<Lobby_PresentBox>
{
	/// <summary>
	/// Sub-states default to active at startup, while the top-level tabs default to inactive.
	/// </summary>
	public LLState_Lobby_PresentBox(bool startup_setactive = true) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		// The cancel sound plays first. Home's information window is then requested before the
		// lobby switches state, the same order RaidBattle's ImmediateChange uses.
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		APEvent_Lobby_Home.callInformationWindow(typeof(LLState_Lobby_Home));
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Home));
	}
}
