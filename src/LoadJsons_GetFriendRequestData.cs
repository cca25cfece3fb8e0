/// <summary>
/// フレンド申請者の一覧 (GetFriendRequestData)。行は申請者のプロフィール
/// </summary>
public class LoadJsons_GetFriendRequestData : ILoadJsonUserNlib<LoadJsons_GetFriendRequestData.Json, UserProfile>
{
	/// <summary>
	/// Empty nested JsonData type that gives this loader a JSON type of its own, separate from the
	/// friend list's.
	/// </summary>
	public class Json : LitJson.JsonData { }

	public override string getMyApiName()
	{
		return ApiTarget.Name.GetFriendRequestData.ToString();
	}
}
