/*
 * Claims one present. getNlibPostParameter sends present_id, setParams maps the reply to a
 * UserProfile, and getUserProfile hands it out only when result_code and data_status are both 0.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// プレゼントの受け取り (GetPresent)。応答は受け取り後のプロフィール (getUserProfile、拒否・未着は null)
/// </summary>
public class LoadJsons_GetPresent : ILoadJsonUserNlib<JsonData, UserProfile>
{
	public int present_id;
	/// <summary>
	/// Null until setParams runs, so it can still be null even when both codes are 0.
	/// </summary>
	UserProfile result;

	public UserProfile getUserProfile()
	{
		return (response_container.result_code == 0 && response_container.data_status == 0) ? result : null;
	}

	public override string getMyApiName()
	{
		return ApiTarget.Name.GetPresent.ToString();
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		return new Dictionary<string, object>() { { "present_id", present_id } };
	}

	public override void setParams<T>(T val)
	{
		json = val as JsonData;
		result = JsonMapper.ToObject<UserProfile>(json.ToJson());
	}
}
