using System;
using UnityEngine;
using LitJson;

/// <summary>
/// JSON ファイル (設定・マスターデータ) を T で返す
/// </summary>
public class LoadJsonsDefault : ILoadStreamingAssets
{
	protected override void ExecuteAction<T>(Action<T> callback, WWW www)
	{
		ExecuteAction<T>(callback, www.text);
	}

	protected override void ExecuteAction<T>(Action<T> callback, string str)
	{
		callback(JsonMapper.ToObject<T>(str));
	}
}
