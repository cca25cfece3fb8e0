using System;

/// <summary>
/// ログインボーナスのシート (GetLoginBonus の data)。now_stamp_number が今日のスタンプ。
/// friendPoint, helpNum は前回から助っ人で貰ったフレンドポイントと回数
/// </summary>
[Serializable]
public class LoginBonusSeet
{
	public PrizeData[] bonus_prize_list;
	public int now_stamp_number;
	public int friendPoint;
	public int helpNum;
}
