using System;

/// <summary>
/// プレイヤーのプロフィール (GetUserData の data)
/// </summary>
[Serializable]
public class UserProfile
{
	public string gameuserId;
	public string nickname;
	public int level;
	public int money;
	public int friendPoint;
	public int totalPaidPoint;
	public int awakePoint;
	public int totalLoginDate;
	public int periodPaymentPrice;
	// ホームのバッジの数 (ParameterUserProfile が名前で読む)
	public int presentCount;		// 受け取っていないプレゼント
	public int missionCount;		// 達成して報酬が未受取のミッション
	public int friendRequestCount;	// 届いているフレンド申請
}
