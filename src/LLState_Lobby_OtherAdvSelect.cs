/// <summary>
/// ストーリーの振り返り: 本編かイベントか (Other のサブステート)。戻るキーで Other へ
/// </summary>
public class LLState_Lobby_OtherAdvSelect : LLState_Lobby_Base<Lobby_OtherAdvSelect>
{
	public LLState_Lobby_OtherAdvSelect(bool startup_setactive = true) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Other));
	}
}
