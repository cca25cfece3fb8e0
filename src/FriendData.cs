/// <summary>
/// 他のユーザー（フレンド・助っ人）の情報
/// </summary>
[System.Serializable]
public class FriendData : ISetting
{
	public string gameuserId;
}
