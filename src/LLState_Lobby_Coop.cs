/// <summary>
/// ロビーのタブ: 協力クエスト。戻るキーでクエスト選択へ
/// </summary>
public class LLState_Lobby_Coop : LLState_Lobby_ParentBase<Lobby_Coop>
{
	public LLState_Lobby_Coop(bool startup_setactive = false) : base(startup_setactive)
	{
		// The matching and room screens open inside this tab as additive sub-states through
		// changeSubState.
		sub_states = new ILocationLoaderOnState[] {
			new LLState_Lobby_CoopMatching(),
			new LLState_Lobby_CoopCheckStart(),
		};
	}

	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		// The information window is switched to quest mode before the state change.
		APEvent_Lobby_Home.callInformationWindow(typeof(LLState_Lobby_QuestMode));
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_QuestMode));
	}
}
