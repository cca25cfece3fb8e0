/// <summary>
/// フレンドの一覧 (GetFriendList)。行はフレンドのプロフィール
/// </summary>
public class LoadJsons_GetFriendList : ILoadJsonUserNlib<LoadJsons_GetFriendList.Json, UserProfile>
{
	/// <summary>
	/// Empty nested JsonData type so this loader has a JSON type of its own.
	/// </summary>
	public class Json : LitJson.JsonData { }

	public override string getMyApiName()
	{
		return ApiTarget.Name.GetFriendList.ToString();
	}
}
