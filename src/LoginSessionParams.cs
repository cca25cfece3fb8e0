/*
 * Holds the three session values from a login: Set copies them in from a LoginCheckparams, and
 * JoinLoginCheckParams writes them onto the saved object passed in and returns that same object.
 */
using System;

/// <summary>
/// ログイン中のセッション (メモリのみ。保存しない)
/// </summary>
[Serializable]
public class LoginSessionParams
{
	public string session_key;
	public string session_id;
	public string session_id2;

	public void Set(LoginCheckparams p)
	{
		session_key = p.session_key;
		session_id = p.session_id;
		session_id2 = p.session_id2;
	}

	/// <summary>
	/// 保存されたアカウント情報にセッションを足して返す
	/// </summary>
	public LoginCheckparams JoinLoginCheckParams(LoginCheckparams save)
	{
		save.session_key = session_key;
		save.session_id = session_id;
		save.session_id2 = session_id2;
		return save;
	}
}
