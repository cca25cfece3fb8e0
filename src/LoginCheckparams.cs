/*
 * Serializable mirror of the server's reply envelope fields plus the account password, whose
 * ToString formats the other seven fields for logging.
 */
using System;

/// <summary>
/// API 応答の共通部分 (result_code, data_status, セッション) と、保存するアカウント情報
/// (gameuser_id, app_id, password)
/// </summary>
[Serializable]
public class LoginCheckparams
{
	/// <summary>
	/// Nonzero means a protocol error; game-rule refusals keep this at 0 and put their number in
	/// data_status instead.
	/// </summary>
	public int result_code;
	public int data_status;
	public string gameuser_id;
	public string app_id;
	public string password;
	public string session_key;
	public string session_id;
	public string session_id2;

	// パスワードはログに出さない
	public override string ToString()
	{
		return string.Format("result_code:{0} data_status:{1} gameuser_id:{2} app_id:{3} session_key:{4} session_id:{5} session_id2:{6}",
			result_code, data_status, gameuser_id, app_id, session_key, session_id, session_id2);
	}
}
