/// <summary>
/// ロビーのタブ: モンスター (所持モンスター・編成・強化)
/// </summary>
public class LLState_Lobby_Monster : LLState_Lobby_ParentBase<Lobby_Monster>
{
	public LLState_Lobby_Monster(bool startup_setactive = false) : base(startup_setactive)
	{
		// Nine screens open here as additive sub-states. changeSubState opens the requested one
		// and closes any other that is open. Each backs out to this tab through
		// LLState_Lobby_MonsterSub.
		sub_states = new ILocationLoaderOnState[] {
			new LLState_Lobby_MonsterCardBox(),
			new LLState_Lobby_MonsterHensei(),
			new LLState_Lobby_MonsterKakusei(),
			new LLState_Lobby_MonsterKyouka(),
			new LLState_Lobby_MonsterMedal(),
			new LLState_Lobby_MonsterRaidHensei(),
			new LLState_Lobby_MonsterSale(),
			new LLState_Lobby_MonsterShinka(),
			new LLState_Lobby_MonsterZukan(),
		};
	}
}
