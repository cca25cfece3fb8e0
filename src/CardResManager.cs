/// <summary>
/// カード画像：バンドル UtilityGame.GetCardAsset(id) のアトラス UtilityGame.GetCardIconAtlas(id) と MstMonster の image
/// </summary>
public class CardResManager : SystemBase<CardResManager>
{
	public void SetupAtlas(int inventoryId, UISprite sprite)
	{
		// The bundle and the atlas name both come from the same inventory id.
		sprite.atlas = new FactoryPrefabFromAssetBundle().load<UIAtlas>(UtilityGame.GetCardAsset(inventoryId), UtilityGame.GetCardIconAtlas(inventoryId));
		MstMonster mst = ISettingGetter<LitJson.JsonData, MstMonster>.table(inventoryId.ToString());
		// With no MstMonster row for the id, the atlas still changes but the old sprite name
		// stays.
		if (mst != null) {
			sprite.spriteName = mst.image;
		}
	}
}
