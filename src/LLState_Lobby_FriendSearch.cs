/// <summary>
/// フレンド検索 (Friend のサブステート)。戻るキーで Friend へ
/// </summary>
public class LLState_Lobby_FriendSearch : LLState_Lobby_Base<Lobby_FriendSearch>
{
	/// <summary>
	/// Shown on load by default, like the other friend sub-states.
	/// </summary>
	public LLState_Lobby_FriendSearch(bool startup_setactive = true) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		// Leaves search and returns to the Friend tab.
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Friend));
	}
}
