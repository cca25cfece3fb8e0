/// <summary>
/// エリア選択ポップアップ (Dungeon のサブステート)。戻るキーで Dungeon へ
/// </summary>
public class LLState_Lobby_DungeonAreaSelectPopup : LLState_Lobby_Base<Lobby_DungeonAreaSelectPopup>
{
	/// <summary>
	/// Defaults to true, so the base does not hide the popup when it loads.
	/// </summary>
	public LLState_Lobby_DungeonAreaSelectPopup(bool startup_setactive = true) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		// Goes back to the Dungeon tab itself.
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Dungeon));
	}
}
