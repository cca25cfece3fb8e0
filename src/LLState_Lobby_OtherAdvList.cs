/// <summary>
/// ストーリーの振り返り: 章の一覧 (OtherAdvSelect のサブステート)。戻るキーで OtherAdvSelect へ
/// </summary>
public class LLState_Lobby_OtherAdvList : LLState_Lobby_Base<Lobby_OtherAdvList>
{
	/// <summary>
	/// The screen is shown on load by default.
	/// </summary>
	public LLState_Lobby_OtherAdvList(bool startup_setactive = true) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		// Steps back one level to OtherAdvSelect, not to the Other tab.
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_OtherAdvSelect));
	}
}
