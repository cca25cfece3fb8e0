/// <summary>
/// スペシャルスキル（キーは MstMonster.chara_sp_s_id）
/// </summary>
public class LoadJsons_MemberSkillSetting : ILoadJsonUserDefault<MemberSkillSetting>
{
	/// <summary>
	/// Hides the inherited Get with new and reads the loaded LitJson table by the skill key from
	/// MstMonster.chara_sp_s_id.
	/// </summary>
	public static new MemberSkillSetting Get(string key)
	{
		return ISettingGetter<LitJson.JsonData, MemberSkillSetting>.table(key);
	}
}

/// <summary>
/// One special skill row; every column, numbers included, is a string, so callers must parse values
/// themselves.
/// </summary>
[System.Serializable]
public class MemberSkillSetting : ISetting
{
	public string sp_skill_name { get; set; }
	public string sp_skill_explain_text { get; set; }
	public string sp_skill_categoly { get; set; }	// ChrDefine.eSPSkill
	public string sp_skill_continuation { get; set; }
	public string sp_skill_value_1 { get; set; }
	public string sp_skill_value_2 { get; set; }
	public string sp_skill_value_3 { get; set; }
	public string sp_skill_element { get; set; }
	public string sp_skill_string { get; set; }	// カンマ区切り
	public string effect_level { get; set; }
	public string sp_skill_turn { get; set; }
	public string sp_skill_raid_gauge { get; set; }
}
