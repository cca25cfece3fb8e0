/// <summary>
/// モンスター: メダル (Lobby_MonsterMedal)
/// </summary>
public class LLState_Lobby_MonsterMedal : LLState_Lobby_MonsterSub<Lobby_MonsterMedal>
{
	public LLState_Lobby_MonsterMedal(bool startup_setactive = true) : base(startup_setactive)
	{
	}
}
