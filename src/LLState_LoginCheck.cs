using System;

/// <summary>
/// ログインチェックのステート (LoginCheck ロケーション)。セッションエラーの復帰 (toLogin) では
/// forceOpen で追加ステートとして開かれ、ログインが済んだら execute_action を呼ぶ
/// </summary>
public class LLState_LoginCheck : LLState_Base<LoginCheck>
{
	public bool isForceOpen;
	public Action execute_action;

	public LLState_LoginCheck(bool forceOpen = false) : base()
	{
		isForceOpen = forceOpen;
	}
}
