using System;

/// <summary>
/// ログインボーナスの賞品一つ (stamp 日目に category の itemId を num 個)
/// </summary>
[Serializable]
public class PrizeData
{
	public enum prize_type { character = 1, stone, payed_stone, friendPoint, point, item, awakePoint, raidPoint, extendBox }

	public int stamp;
	public int category;
	public int itemId;
	public int num;
}
