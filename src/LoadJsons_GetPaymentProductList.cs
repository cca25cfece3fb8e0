/*
 * Names the payment product list API. Rows use PaymentProductData.ProductData, and no other
 * behavior is overridden.
 */
using LitJson;

/// <summary>
/// 購入できる商品の一覧 (GetPaymentProductList)
/// </summary>
public class LoadJsons_GetPaymentProductList : ILoadJsonUserNlib<JsonData, PaymentProductData.ProductData>
{
	public override string getMyApiName()
	{
		return ApiTarget.Name.GetPaymentProductList.ToString();
	}
}
