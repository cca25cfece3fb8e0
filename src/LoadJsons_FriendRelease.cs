/*
 * Posts the friend's uid to release them and keeps the raw JSON response.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// フレンド解除 (FriendRelease)。拒否は response_container.data_status (friend_no_friend)
/// </summary>
public class LoadJsons_FriendRelease : ILoadJsonUserNlib<JsonData, JsonData>
{
	public string uid;

	public override string getMyApiName()
	{
		return ApiTarget.Name.FriendRelease.ToString();
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		return new Dictionary<string, object>() { { "uid", uid } };
	}

	public override void setParams<T>(T val)
	{
		// json is null when the response is not JsonData.
		json = val as JsonData;
	}
}
