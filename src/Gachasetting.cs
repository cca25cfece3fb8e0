/// <summary>
/// ガチャ設定（GetGachaList の一行）。同じ groupId の 1回 と 複数回 が一つのページになる
/// </summary>
[System.Serializable]
public class Gachasetting : ISetting
{
	public int gachaId;
	public int groupId;
	public string GachaType;	// "Point" | "Stone" | "Ticket" | "Raid"
	public string name;
	public int dischargeNumber;	// 排出数
	public int Price;	// 合計の価格
	public int cost;	// ボタンに出す価格
	public int costNum;	// チケット・レイドポイントの所持数
	public int itemId;	// チケットのアイテムID（MstItem）
}
