/*
 * Each response is parsed twice: once as a generic tree to pull out data, and once into
 * LoginCheckparams, whose header is stored in info.From.response_container before any error
 * handling.
 */
using System;
using UnityEngine;
using LitJson;

/// <summary>
/// サーバー API の応答を読む。
/// {"result_code":0,"data_status":0,"gameuser_id":…,"session_key":…,"session_id":…,"session_id2":…,"data":{…}}
/// 共通部分は From.response_container に入れ、result_code が 0 でなければ
/// LoadJsonsNlib_ErrorCode の復帰処理を実行、data_status を OnDataStatus に渡して、data を T で返す
/// </summary>
public class LoadJsonsNlib : ILoadStreamingAssets
{
	protected override void ExecuteAction<T>(Action<T> callback, WWW www)
	{
		ExecuteAction<T>(callback, www.text);
	}

	protected override void ExecuteAction<T>(Action<T> callback, string str)
	{
		JsonData response = JsonMapper.ToObject(str);
		LoginCheckparams container = JsonMapper.ToObject<LoginCheckparams>(str);
		info.From.response_container = container;

		if (container.result_code != 0) {
			NlibErrorInfo e;
			// A result_code that is not in the error table is thrown here as fatal.
			if (!LoadJsonsNlib_ErrorCode.List.TryGetValue(container.result_code, out e)) {
				throw new Exception("unknown result_code " + container.result_code);
			}
			info.errorInfo = e;
			// toError はここで例外を投げる → 呼び出し元で OnError
			e.action(info);
		}
		info.From.OnDataStatus(container.data_status);

		// If data is missing, null, or the root is not an object, T is built from {}.
		string data = (response.IsObject && response.Keys.Contains("data") && response["data"] != null) ? response["data"].ToJson() : "{}";
		callback(JsonMapper.ToObject<T>(data));
	}
}
