/// <summary>
/// ミッション一覧 (Home のサブステート)。戻るキーで Home へ
/// </summary>
public class LLState_Lobby_MissionList : LLState_Lobby_Base<Lobby_MissionList>
{
	public LLState_Lobby_MissionList(bool startup_setactive = true) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		// Switches the information window to home before the state change, so both show the home
		// tab.
		APEvent_Lobby_Home.callInformationWindow(typeof(LLState_Lobby_Home));
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Home));
	}
}
