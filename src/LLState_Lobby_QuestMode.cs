/// <summary>
/// ロビーのクエスト選択 (ストーリー・イベント・協力)
/// </summary>
public class LLState_Lobby_QuestMode : LLState_Lobby_Base<Lobby_QuestMode>
{
	/// <summary>
	/// Starts inactive by default, and the base class receives the flag unchanged.
	/// </summary>
	public LLState_Lobby_QuestMode(bool startup_setactive = false) : base(startup_setactive)
	{
	}
}
