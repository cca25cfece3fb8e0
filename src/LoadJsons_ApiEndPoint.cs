/*
 * Reads the endpoint response and points the program's API, data and bundle URLs, and its room
 * host and port, to the returned values.
 */
using LitJson;

/// <summary>
/// エンドポイント取得 API (GetApiEndpoint)。
/// 応答の data {"api","data","bundles","room_host","room_port"} を以後の通信先にする
/// </summary>
public class LoadJsons_ApiEndPoint : ILoadJsonUserNlib<JsonData, LoaderSetting_Method.UrlTarget>
{
	public override string getMyApiName()
	{
		return ApiTarget.Name.GetApiEndpoint.ToString();
	}

	public override void setParams<T>(T val)
	{
		JsonData data = val as JsonData;
		json = data;
		// The target starts from the configured server URL, and the three paths are then replaced.
		// urltarget_instance is swapped only after all three are filled.
		LoaderSetting_Method.UrlTarget u = new LoaderSetting_Method.UrlTarget(LoaderSetting.instance.server_url);
		u.Api = (string)data["api"];
		u.Data = (string)data["data"];
		u.Bundles = (string)data["bundles"];
		LoaderSetting_Method.urltarget_instance = u;
		LoaderSetting.instance.room_host = (string)data["room_host"];
		// room_port must be a JSON integer for this cast to succeed.
		LoaderSetting.instance.room_port = (int)data["room_port"];
	}
}
