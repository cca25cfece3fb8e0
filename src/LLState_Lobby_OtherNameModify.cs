/// <summary>
/// ニックネーム変更 (Other のサブステート)。戻るキーで Other へ
/// </summary>
public class LLState_Lobby_OtherNameModify : LLState_Lobby_Base<Lobby_OtherNameModify>
{
	/// <summary>
	/// Defaults to true, so the base leaves the screen active after it loads.
	/// </summary>
	public LLState_Lobby_OtherNameModify(bool startup_setactive = true) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		// Leaves nickname editing and returns to the Other tab.
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Other));
	}
}
