/*
 * Looks up a user by uid. The post sends uid, setParams maps the reply to a UserProfile, and
 * getResult releases it only when result_code and data_status are both 0.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// ユーザー ID で検索 (SearchUserFromUid)。見つかったユーザーは getResult (拒否・未着は null)
/// </summary>
public class LoadJsons_SearchUserFromUid : ILoadJsonUserNlib<LoadJsons_SearchUserFromUid.Json, UserProfile>
{
	public class Json : JsonData { }

	public string uid;
	/// <summary>
	/// Stays null until setParams runs.
	/// </summary>
	UserProfile result;

	public UserProfile getResult()
	{
		return (response_container.result_code == 0 && response_container.data_status == 0) ? result : null;
	}

	public override string getMyApiName()
	{
		return ApiTarget.Name.SearchUserFromUid.ToString();
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		return new Dictionary<string, object>() { { "uid", uid } };
	}

	public override void setParams<T>(T val)
	{
		json = val as Json;
		result = JsonMapper.ToObject<UserProfile>(json.ToJson());
	}
}
