/// <summary>
/// モンスター: 覚醒 (Lobby_MonsterKakusei)
/// </summary>
public class LLState_Lobby_MonsterKakusei : LLState_Lobby_MonsterSub<Lobby_MonsterKakusei>
{
	public LLState_Lobby_MonsterKakusei(bool startup_setactive = true) : base(startup_setactive)
	{
	}
}
