/// <summary>
/// ロビーのタブ: ガチャ。戻るキーでホームへ
/// </summary>
public class LLState_Lobby_Gasha : LLState_Lobby_Base<Lobby_Gasha>
{
	/// <summary>
	/// Defaults to false, so the base deactivates the tab's screen once it has loaded.
	/// </summary>
	public LLState_Lobby_Gasha(bool startup_setactive = false) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		// Switches the information window to home before changing the state.
		APEvent_Lobby_Home.callInformationWindow(typeof(LLState_Lobby_Home));
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Home));
	}
}
