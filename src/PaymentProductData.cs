/// <summary>
/// 購入する商品。productData はサーバーの商品 (GetPaymentProductList の行)
/// </summary>
public class PaymentProductData
{
	public ProductData productData;

	[System.Serializable]
	public class ProductData : ISetting
	{
		public string product_id;
		public string name;
		public int price;
		public int item_quantity;
	}
}
