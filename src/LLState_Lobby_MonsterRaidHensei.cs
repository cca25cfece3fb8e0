/// <summary>
/// モンスター: レイド編成 (Lobby_MonsterRaidHensei)
/// </summary>
public class LLState_Lobby_MonsterRaidHensei : LLState_Lobby_MonsterSub<Lobby_MonsterRaidHensei>
{
	public LLState_Lobby_MonsterRaidHensei(bool startup_setactive = true) : base(startup_setactive)
	{
	}
}
