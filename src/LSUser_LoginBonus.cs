/*
 * Tells the collection loader to fetch only the login bonus data.
 */
using System;

/// <summary>
/// ログインボーナスの読み込みクラス定義
/// </summary>
public class LSUser_LoginBonus<T> : ILoadStreamUserCollection<T>
{
	public override Type[] List()
	{
		return new Type[]{typeof(LoadJsons_LoginBonus)};
	}
}
