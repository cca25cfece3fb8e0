/// <summary>
/// ロビーのタブ: フレンド
/// </summary>
public class LLState_Lobby_Friend : LLState_Lobby_ParentBase<Lobby_Friend>
{
	public LLState_Lobby_Friend(bool startup_setactive = false) : base(startup_setactive)
	{
		// Four friend screens open as additive sub-states. Opening one closes whichever of the
		// others is open.
		sub_states = new ILocationLoaderOnState[] {
			new LLState_Lobby_FriendList(),
			new LLState_Lobby_FriendNotice(),
			new LLState_Lobby_FriendSearch(),
			new LLState_Lobby_FriendInvite(),
		};
	}
}
