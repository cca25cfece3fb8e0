/// <summary>
/// モンスター: ボックス (Lobby_MonsterCardBox)
/// </summary>
public class LLState_Lobby_MonsterCardBox : LLState_Lobby_MonsterSub<Lobby_MonsterCardBox>
{
	public LLState_Lobby_MonsterCardBox(bool startup_setactive = true) : base(startup_setactive)
	{
	}
}
