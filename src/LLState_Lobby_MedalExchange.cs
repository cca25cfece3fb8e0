/// <summary>
/// メダル交換 (Shop のサブステート)。戻るキーは onBackKey を立て、Lobby_MedalExchange が Shop へ戻す
/// </summary>
public class LLState_Lobby_MedalExchange : LLState_Lobby_Base<Lobby_MedalExchange>
{
	public bool onBackKey;

	public LLState_Lobby_MedalExchange(bool startup_setactive = true) : base(startup_setactive)
	{
	}

	public override void OnBackButton()
	{
		onBackKey = true;
	}
}
