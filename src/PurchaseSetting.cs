/// <summary>
/// 購入の上限 (Data/PurchaseSetting.json の "0")。有償石の所持上限と、年齢別の期間内の支払い上限 (0 は上限なし)
/// </summary>
[System.Serializable]
public class PurchaseSetting : ISetting
{
	public int max_paid_point;
	public int paid_limit_tier1;	// under16
	public int paid_limit_tier2;	// over16
}
