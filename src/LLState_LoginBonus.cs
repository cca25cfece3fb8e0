/// <summary>
/// ログインボーナス (LoginBonus ロケーション)。今日の分がなければそのままロビーへ
/// </summary>
public class LLState_LoginBonus : LLState_Base<LoginBonus>
{
	public LLState_LoginBonus() : base()
	{
		// This runs after the location loads. A null result from GetSeet sends the next state
		// straight to the lobby.
		callback += () => {
			if (LoginBonus.getInstance().GetSeet() == null) {
				BackGroundFrame.next_state = new LLState_Lobby();
			}
		};
	}
}
