/*
 * Names the shop product list API and declares the ShopMenu row shape. Nothing else is overridden.
 */
using LitJson;

/// <summary>
/// ショップの陳列リスト (GetShopProductList)
/// </summary>
public class LoadJsons_LobbyShopMenu : ILoadJsonUserNlib<JsonData, LoadJsons_LobbyShopMenu.ShopMenu>
{
	[System.Serializable]
	public class ShopMenu : ISetting
	{
		public int shop_id;
		public string name;
		public int price;
	}

	public override string getMyApiName()
	{
		return ApiTarget.Name.GetShopProductList.ToString();
	}
}
