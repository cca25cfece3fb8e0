/// <summary>
/// Lobi (コミュニティ・録画)。戻るキーは onBackKey に立て、画面 (Lobby_Lobi) がホームへ戻す
/// </summary>
public class LLState_Lobby_Lobi : LLState_Lobby_Base<Lobby_Lobi>
{
	public bool onBackKey;

	public LLState_Lobby_Lobi() : base(true)
	{
	}

	public override void OnBackButton()
	{
		onBackKey = true;
	}
}
