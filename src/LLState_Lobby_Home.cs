/// <summary>
/// ロビーのホーム
/// </summary>
public class LLState_Lobby_Home : LLState_Lobby_ParentBase<Lobby_Home>
{
	public LLState_Lobby_Home(bool startup_setactive = false) : base(startup_setactive)
	{
		// The present box and the mission list are this tab's additive sub-states.
		sub_states = new ILocationLoaderOnState[] {
			new LLState_Lobby_PresentBox(),
			new LLState_Lobby_MissionList(),
		};
	}
}
