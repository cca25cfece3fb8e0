/// <summary>
/// フレンド招待 (Friend のサブステート)。戻るキーで Friend へ
/// </summary>
public class LLState_Lobby_FriendInvite : LLState_Lobby_Base<Lobby_FriendInvite>
{
	/// <summary>
	/// True by default, so the screen is visible when it loads.
	/// </summary>
	public LLState_Lobby_FriendInvite(bool startup_setactive = true) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		// Returns to the Friend tab, not to a sibling screen such as the list.
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Friend));
	}
}
