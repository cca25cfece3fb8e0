/// <summary>
/// ストーリーの振り返り: 章のシーンの一覧 (OtherAdvList のサブステート)。戻るキーで OtherAdvList へ
/// </summary>
public class LLState_Lobby_OtherAdvSubList : LLState_Lobby_Base<Lobby_OtherAdvSubList>
{
	public LLState_Lobby_OtherAdvSubList(bool startup_setactive = true) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		// Goes back to the chapter list. From there back leads to OtherAdvSelect, and then to
		// Other.
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_OtherAdvList));
	}
}
