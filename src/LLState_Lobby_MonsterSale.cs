/// <summary>
/// モンスター: 売却 (Lobby_MonsterSale)
/// </summary>
public class LLState_Lobby_MonsterSale : LLState_Lobby_MonsterSub<Lobby_MonsterSale>
{
	public LLState_Lobby_MonsterSale(bool startup_setactive = true) : base(startup_setactive)
	{
	}
}
