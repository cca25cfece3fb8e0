/*
 * Holds the GetGachaPrizeList response. rarityInfo gives a ratio for each rarity, and prizeInfo
 * lists the MstMonster IDs that can come out at each rarity.
 */
using System.Collections.Generic;

/// <summary>
/// ガチャの排出一覧 (GetGachaPrizeList)：レア度ごとの比率と、レア度ごとのモンスター
/// </summary>
[System.Serializable]
public class GetGachaPrizeList
{
	public class RarityInfo
	{
		public int rarity;
		public int ratio;
	}

	public class PrizeInfo
	{
		public class RatioInfo
		{
			public int inventoryId;	// MstMonster のID
		}
		public int rarity;
		public List<RatioInfo> ratioInfo;
	}

	public List<RarityInfo> rarityInfo;
	public List<PrizeInfo> prizeInfo;
}
