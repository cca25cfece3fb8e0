/// <summary>
/// モンスター: 強化 (Lobby_MonsterKyouka)
/// </summary>
public class LLState_Lobby_MonsterKyouka : LLState_Lobby_MonsterSub<Lobby_MonsterKyouka>
{
	public LLState_Lobby_MonsterKyouka(bool startup_setactive = true) : base(startup_setactive)
	{
	}
}
