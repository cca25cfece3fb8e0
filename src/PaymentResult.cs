/// <summary>
/// レシート確認 (PaymentGoogle) の結果: 反映後の有償石と期間内の支払い合計
/// </summary>
[System.Serializable]
public class PaymentResult
{
	public int paidPoint;
	public int periodPaymentPrice;
}
