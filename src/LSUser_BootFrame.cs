using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ブートフレームの読み込みクラス定義
/// </summary>
public class LSUser_BootFrame<T> : ILoadStreamUserCollection<T>
{
	/// <summary>
	/// 読み込みタイプのリストを返すインターフェイス
	/// </summary>
	/// <returns></returns>
	public override Type[] List()
	{
		// Boot loads only the API endpoint JSON.
		return new Type[]{typeof(LoadJsons_ApiEndPoint)};
	}
}
