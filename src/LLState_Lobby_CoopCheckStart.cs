/// <summary>
/// 協力クエストの部屋 (Coop のサブステート)。戻るキーは部屋を出るボタンと同じ
/// </summary>
public class LLState_Lobby_CoopCheckStart : LLState_Lobby_Base<Lobby_CoopCheckStart>
{
	/// <summary>
	/// Defaults to true, so the room screen stays shown after loading.
	/// </summary>
	public LLState_Lobby_CoopCheckStart(bool startup_setactive = true) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		// Reuses the room screen's leave handler, which it finds by object name.
		UnityEngine.GameObject.Find("UI_layout_coopteam_check").GetComponent<CheckStartMenu>().Event_Select_Leave();
	}
}
