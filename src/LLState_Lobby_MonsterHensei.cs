/// <summary>
/// モンスター: 編成 (Lobby_MonsterHensei)
/// </summary>
public class LLState_Lobby_MonsterHensei : LLState_Lobby_MonsterSub<Lobby_MonsterHensei>
{
	public LLState_Lobby_MonsterHensei(bool startup_setactive = true) : base(startup_setactive)
	{
	}
}
