/// <summary>
/// キャラごとのブーストスキル（キーは ChrType、値は BoostSkillParam のキー）
/// </summary>
public class LoadJsons_BoostSkillSetting : ILoadJsonUserDefault<BoostSkillSetting>
{
	/// <summary>
	/// Static lookup of one row by key, handed straight to the shared ISettingGetter table for
	/// LitJson rows of this type.
	/// </summary>
	public static new BoostSkillSetting Get(string key)
	{
		return ISettingGetter<LitJson.JsonData, BoostSkillSetting>.table(key);
	}
}

[System.Serializable]
public class BoostSkillSetting : ISetting
{
	/// <summary>
	/// The five slots are kept as plain strings, so any check or parsing of a slot happens where it
	/// is read.
	/// </summary>
	public string boost_skill01 { get; set; }
	public string boost_skill02 { get; set; }
	public string boost_skill03 { get; set; }
	public string boost_skill04 { get; set; }
	public string boost_skill05 { get; set; }
}
