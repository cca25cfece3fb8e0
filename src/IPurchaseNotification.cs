/// <summary>
/// 購入後の有償石の数を受け取る画面 (Purchase.SetNotification で登録)
/// </summary>
public interface IPurchaseNotification
{
	void updatePaidPoint(int paidPoint);
}
