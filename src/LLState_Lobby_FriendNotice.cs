/// <summary>
/// フレンド申請の一覧 (Friend のサブステート)。戻るキーで Friend へ
/// </summary>
public class LLState_Lobby_FriendNotice : LLState_Lobby_Base<Lobby_FriendNotice>
{
	/// <summary>
	/// Defaults to true, which keeps the notice list visible after loading. Passing false makes the
	/// base hide it on load.
	/// </summary>
	public LLState_Lobby_FriendNotice(bool startup_setactive = true) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Friend));
	}
}
