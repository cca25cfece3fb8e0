/// <summary>
/// キャラアイコンのアトラス：バンドル UtilityGame.GetIconAsset() の UtilityGame.GetChrIconAtlas(id)（読み込み済みのバンドルから）
/// </summary>
public class IconResManager : SystemBase<IconResManager>
{
	public UIAtlas GetChrAtlas(int id)
	{
		// Each call creates a new factory and loads the atlas named for this id from the icon
		// bundle.
		return new FactoryPrefabFromAssetBundle().load<UIAtlas>(UtilityGame.GetIconAsset(), UtilityGame.GetChrIconAtlas(id));
	}
}
