/// <summary>
/// Lobi の録画の設定 (Dungeon のサブステート)。戻るキーで Dungeon へ
/// </summary>
public class LLState_Lobby_DungeonRecSetting : LLState_Lobby_Base<Lobby_DungeonRecSetting>
{
	public LLState_Lobby_DungeonRecSetting(bool startup_setactive = true) : base(startup_setactive)
	{
	}

	/// <summary>
	/// Back always plays the cancel sound, then switches to the Dungeon state through the shared
	/// lobby changeState.
	/// </summary>
	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Dungeon));
	}
}
