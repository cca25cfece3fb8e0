/// <summary>
/// リーダースキル（キーは MstMonster.chara_leader_s_id）
/// </summary>
public class LoadJsons_LeaderSkillSetting : ILoadJsonUserDefault<LeaderSkillSetting>
{
	/// <summary>
	/// new hides the base Get; this version reads the key from the LeaderSkillSetting table.
	/// </summary>
	public static new LeaderSkillSetting Get(string key)
	{
		return ISettingGetter<LitJson.JsonData, LeaderSkillSetting>.table(key);
	}
}

/// <summary>
/// Every field is kept as the string read from JSON, so any numeric value has to be parsed by the
/// code that reads it.
/// </summary>
[System.Serializable]
public class LeaderSkillSetting : ISetting
{
	public string leader_skill_name { get; set; }
	public string leader_skill_explain { get; set; }
	/// <summary>
	/// The text is meant to match a ChrDefine.ePassiveSkill member.
	/// </summary>
	public string leader_skill_categoly { get; set; }	// ChrDefine.ePassiveSkill
	public string leader_skill_value_1 { get; set; }
	public string leader_skill_value_2 { get; set; }
	public string leader_skill_value_3 { get; set; }
	public string leader_skill_hp { get; set; }
	public string leader_skill_atk { get; set; }
	public string leader_skill_friend { get; set; }
	public string leader_skill_element { get; set; }
	/// <summary>
	/// The reader has to split this value itself.
	/// </summary>
	public string leader_skill_string { get; set; }	// カンマ区切り
}
