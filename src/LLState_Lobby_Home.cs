/// <summary>
/// ロビーのホーム
/// </summary>
public class LLState_Lobby_Home : LLState_Lobby_Base<Lobby_Home>
{
	public LLState_Lobby_Home(bool startup_setactive = false) : base(startup_setactive)
	{
	}
}
