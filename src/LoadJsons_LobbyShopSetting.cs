/// <summary>
/// ショップの設定ファイル (LobbyShopSetting.json の "0")
/// </summary>
public class LoadJsons_LobbyShopSetting : ILoadJsonUserDefault<LoadJsons_LobbyShopSetting.LobbyShopSetting>
{
	[System.Serializable]
	public class LobbyShopSetting : ISetting
	{
		public string law_url;	// 特定商取引法に基づく表記
	}
}
