/// <summary>
/// ロビーのタブ: ストーリー・イベントのクエスト (マップの一覧)
/// </summary>
public class LLState_Lobby_Dungeon : LLState_Lobby_ParentBase<Lobby_Dungeon>
{
	public LLState_Lobby_Dungeon(bool startup_setactive = false) : base(startup_setactive)
	{
		// Only these three types open as additive sub-states. Opening one through changeSubState
		// closes whichever of the others is open.
		sub_states = new ILocationLoaderOnState[] {
			new LLState_Lobby_DungeonAreaSelectPopup(),
			new LLState_Lobby_DungeonTeamselect(),
			new LLState_Lobby_DungeonRecSetting(),
		};
	}
}
