/*
 * Gives the collection loader a single loader: login when an account exists, account creation
 * otherwise.
 */
using System;

/// <summary>
/// ログインチェックの読み込みクラス定義。アカウントがなければ作成、あればログイン (作った時に決める)
/// </summary>
public class LSUser_LoginCheck<T> : ILoadStreamUserCollection<T>
{
	/// <summary>
	/// This is evaluated when the object is built, so a later change to Account.isAccount does not
	/// affect this instance.
	/// </summary>
	Type login = Account.isAccount ? typeof(LoadJsons_Login) : typeof(LoadJsons_CreateAccount);

	public override Type[] List()
	{
		return new Type[]{login};
	}
}
