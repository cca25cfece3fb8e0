/*
 * An item master row (name, banner atlas and sprite); GetAll returns the whole loaded table as a
 * dictionary keyed by item id.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// アイテムマスタ（キーはアイテムID）
/// </summary>
public class LoadJsons_MstItem : ILoadJsonUserDefault<MstItem> { }

[System.Serializable]
public class MstItem : ISetting
{
	public string name { get; set; }
	public string atlas_name { get; set; }	// LoaderSetting.banner_gacha_asset のアトラス
	public string sprite_name { get; set; }

	public static Dictionary<string, MstItem> GetAll()
	{
		return ISettingGetter<JsonData, MstItem>.GetAll();
	}
}
