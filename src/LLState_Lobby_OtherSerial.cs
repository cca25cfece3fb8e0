/// <summary>
/// シリアルコード入力 (Other のサブステート)。戻るキーで Other へ
/// </summary>
public class LLState_Lobby_OtherSerial : LLState_Lobby_Base<Lobby_OtherSerial>
{
	/// <summary>
	/// Shown on load by default, like the other Other sub-states.
	/// </summary>
	public LLState_Lobby_OtherSerial(bool startup_setactive = true) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		// Back leads to the Other tab.
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Other));
	}
}
