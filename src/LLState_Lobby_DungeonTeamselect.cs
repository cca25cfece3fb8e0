/// <summary>
/// チーム選択 (Dungeon のサブステート)。戻るキーでエリア選択へ
/// </summary>
public class LLState_Lobby_DungeonTeamselect : LLState_Lobby_Base<Lobby_DungeonTeamselect>
{
	/// <summary>
	/// The screen is shown on load by default.
	/// </summary>
	public LLState_Lobby_DungeonTeamselect(bool startup_setactive = true) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		// Steps back one level, to the area select popup, not to the Dungeon tab.
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_DungeonAreaSelectPopup));
	}
}
