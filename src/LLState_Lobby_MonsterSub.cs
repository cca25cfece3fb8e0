/// <summary>
/// モンスタータブの子画面 (LLState_Lobby_Monster の子)。戻るキーでモンスタータブへ
/// </summary>
public class LLState_Lobby_MonsterSub<T> : LLState_Lobby_Base<T> where T : LocationEntityBase<T>
{
	/// <summary>
	/// No default here. The monster screen constructors each pass true.
	/// </summary>
	public LLState_Lobby_MonsterSub(bool startup_setactive) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		// Returns to the parent Monster tab.
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Monster));
	}
}
