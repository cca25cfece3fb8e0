/// <summary>
/// 引き継ぎ ID 発行の結果 (Other のサブステート)。戻るキーで Other へ
/// </summary>
public class LLState_Lobby_OtherIdResult : LLState_Lobby_Base<Lobby_OtherIdResult>
{
	public LLState_Lobby_OtherIdResult(bool startup_setactive = true) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Other));
	}
}
