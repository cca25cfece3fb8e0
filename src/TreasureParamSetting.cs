/// <summary>
/// お宝パラメータ（キーは ChrDefine.eTreasure の名前）
/// </summary>
public class LoadJsons_TreasureParamSetting : ILoadJsonUserDefault<TreasureParamSetting>
{
	/// <summary>
	/// new hides the inherited Get and looks the key up in the TreasureParamSetting table.
	/// </summary>
	public static new TreasureParamSetting Get(string key)
	{
		return ISettingGetter<LitJson.JsonData, TreasureParamSetting>.table(key);
	}
}

[System.Serializable]
public class TreasureParamSetting : ISetting
{
	/// <summary>
	/// All three values are kept as strings, as they come from the JSON.
	/// </summary>
	public string attack { get; set; }
	public string accel { get; set; }
	public string fatigue_max { get; set; }
}
