/*
 * Fetches the player's own data. setParams maps the reply to a UserProfile and hands it to
 * ParameterUserProfile.SetOwnerProfile instead of keeping it here.
 */
using LitJson;

/// <summary>
/// プレイヤーのプロフィール API (GetUserData)。読めたら ParameterUserProfile.OwnerProfile にする
/// </summary>
public class LoadJsons_OwnerProfile : ILoadJsonUserNlib<JsonData_OwnerProfile, UserProfile>
{
	public override string getMyApiName()
	{
		return ApiTarget.Name.GetUserData.ToString();
	}

	public override void setParams<T>(T val)
	{
		json = val as JsonData_OwnerProfile;
		ParameterUserProfile.SetOwnerProfile(JsonMapper.ToObject<UserProfile>(json.ToJson()));
	}
}
