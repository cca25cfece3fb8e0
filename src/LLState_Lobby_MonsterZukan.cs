/// <summary>
/// モンスター: 図鑑 (Lobby_MonsterZukan)
/// </summary>
public class LLState_Lobby_MonsterZukan : LLState_Lobby_MonsterSub<Lobby_MonsterZukan>
{
	public LLState_Lobby_MonsterZukan(bool startup_setactive = true) : base(startup_setactive)
	{
	}
}
