/*
 * Answers a friend request from uid, sending accept as the integer 1 or 0. setParams only keeps
 * the raw JsonData, so no typed result is built.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// フレンド申請への返答 (ReplyRequestFriend)。accept なら承認、でなければ拒否。拒否は response_container.data_status (friend_*)
/// </summary>
public class LoadJsons_ReplyRequestFriend : ILoadJsonUserNlib<JsonData, JsonData>
{
	public string uid;	// 申請した人
	public bool accept;

	public override string getMyApiName()
	{
		return ApiTarget.Name.ReplyRequestFriend.ToString();
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		return new Dictionary<string, object>() { { "uid", uid }, { "accept", accept ? 1 : 0 } };
	}

	public override void setParams<T>(T val)
	{
		json = val as JsonData;
	}
}
