/*
 * Posts uid as the only parameter. setParams keeps the raw JsonData and builds no typed result.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// フレンド申請 (RequestFriend)。申請は相手の申請一覧に入る。拒否は response_container.data_status (friend_*)
/// </summary>
public class LoadJsons_RequestFriend : ILoadJsonUserNlib<JsonData, JsonData>
{
	/// <summary>
	/// The target user's id, sent unchanged.
	/// </summary>
	public string uid;

	public override string getMyApiName()
	{
		return ApiTarget.Name.RequestFriend.ToString();
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		return new Dictionary<string, object>() { { "uid", uid } };
	}

	public override void setParams<T>(T val)
	{
		json = val as JsonData;
	}
}
