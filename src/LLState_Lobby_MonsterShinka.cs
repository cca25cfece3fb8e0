/// <summary>
/// モンスター: 進化 (Lobby_MonsterShinka)
/// </summary>
public class LLState_Lobby_MonsterShinka : LLState_Lobby_MonsterSub<Lobby_MonsterShinka>
{
	public LLState_Lobby_MonsterShinka(bool startup_setactive = true) : base(startup_setactive)
	{
	}
}
