/// <summary>
/// ロビーのタブ: 大乱闘 (レイド)。IsImmediateChange が立っていればロビーを開いた後すぐにこのタブへ移る
/// </summary>
public class LLState_Lobby_RaidBattle : LLState_Lobby_ParentBase<Lobby_RaidBattle>
{
	/// <summary>
	/// This static flag is shared program-wide and is cleared by ClearImmediateChange, which
	/// ImmediateChange calls first.
	/// </summary>
	public static bool IsImmediateChange;

	public LLState_Lobby_RaidBattle(bool startup_setactive = false) : base(startup_setactive)
	{
		// Team selection is the only child state, built with its default active flag.
		sub_states = new ILocationLoaderOnState[] {
			new LLState_Lobby_RaidBattleTeamSelect(),
		};
	}

	public static void ClearImmediateChange()
	{
		IsImmediateChange = false;
	}

	public static void ImmediateChange()
	{
		// Clearing first means the jump happens only once per setting of the flag.
		ClearImmediateChange();
		APEvent_Lobby_Home.callInformationWindow(typeof(LLState_Lobby_RaidBattle));
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_RaidBattle));
	}
}
