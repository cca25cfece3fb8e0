/// <summary>
/// ブーストスキルの内容
/// </summary>
public class LoadJsons_BoostSkillParam : ILoadJsonUserDefault<BoostSkillParam>
{
	/// <summary>
	/// Reads one row by key from the shared setting table. new hides the base class's Get.
	/// </summary>
	public static new BoostSkillParam Get(string key)
	{
		return ISettingGetter<LitJson.JsonData, BoostSkillParam>.table(key);
	}
}

[System.Serializable]
public class BoostSkillParam : ISetting
{
	public string boost_skill_name { get; set; }
	public string boost_skill_explain { get; set; }
	public string boost_skill_categoly { get; set; }	// ChrDefine.eBoostSkill
	/// <summary>
	/// The values stay as the raw strings from the table, with no number parsing here.
	/// </summary>
	public string boost_skill_value_1 { get; set; }
	public string boost_skill_value_2 { get; set; }
	public string boost_skill_value_3 { get; set; }
	public string boost_skill_string { get; set; }	// カンマ区切り
}
