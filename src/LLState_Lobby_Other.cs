/// <summary>
/// ロビーのタブ: その他 (お知らせ・問い合わせ・設定など)
/// </summary>
public class LLState_Lobby_Other : LLState_Lobby_ParentBase<Lobby_Other>
{
	public LLState_Lobby_Other(bool startup_setactive = false) : base(startup_setactive)
	{
		// These screens are additive sub-states of this tab. changeSubState closes all but the
		// requested one, so the story chapter list and its scene list are never open together.
		sub_states = new ILocationLoaderOnState[] {
			new LLState_Lobby_Lobi(),
			new LLState_Lobby_OtherIdUnissued(),
			new LLState_Lobby_OtherIdIssued(),
			new LLState_Lobby_OtherIdResult(),
			new LLState_Lobby_OtherNameModify(),
			new LLState_Lobby_OtherSerial(),
			new LLState_Lobby_OtherAdvSelect(),
			new LLState_Lobby_OtherAdvList(),
			new LLState_Lobby_OtherAdvSubList(),
		};
	}
}
