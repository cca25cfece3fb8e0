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
}
