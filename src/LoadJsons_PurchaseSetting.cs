/// <summary>
/// 購入の上限の設定ファイル (PurchaseSetting.json)
/// </summary>
public class LoadJsons_PurchaseSetting : ILoadJsonUserDefault<PurchaseSetting>
{
}
