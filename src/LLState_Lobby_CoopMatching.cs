/// <summary>
/// 協力クエストの一覧 (Coop のサブステート)。戻るキーで Coop へ
/// </summary>
public class LLState_Lobby_CoopMatching : LLState_Lobby_Base<Lobby_CoopMatching>
{
	/// <summary>
	/// Defaults to true, so the list stays visible once loaded inside the Coop tab.
	/// </summary>
	public LLState_Lobby_CoopMatching(bool startup_setactive = true) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Coop));
	}
}
