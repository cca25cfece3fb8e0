/// <summary>
/// ボスSPスキル（キーは EnemySetting.enemySkill001-010）
/// </summary>
public class LoadJsons_EnemySPSkillSetting : ILoadJsonUserDefault<EnemySPSkillSetting>
{
	/// <summary>
	/// Static lookup of one boss skill row by key, handed to the shared ISettingGetter table for
	/// LitJson rows.
	/// </summary>
	public static new EnemySPSkillSetting Get(string key)
	{
		return ISettingGetter<LitJson.JsonData, EnemySPSkillSetting>.table(key);
	}
}

/// <summary>
/// Every column is a string, counts, values and turns included, so whoever reads a row must parse
/// numbers and enum names itself.
/// </summary>
[System.Serializable]
public class EnemySPSkillSetting : ISetting
{
	public string boss_skill_name { get; set; }
	public string boss_skill_explain { get; set; }
	public string boss_skill_trigger { get; set; }	// ChrDefine.eEnemySPSkillTrg
	/// <summary>
	/// Kept as text like the other numbers; nothing in this class checks that it is numeric.
	/// </summary>
	public string boss_skill_count { get; set; }
	/// <summary>
	/// The trigger, parameter and disable columns each come as a numbered pair, 01 and 02, all kept
	/// as strings.
	/// </summary>
	public string boss_skill_trg_value01 { get; set; }
	public string boss_skill_trg_value02 { get; set; }
	public string boss_skill_type { get; set; }	// ChrDefine.eEnemySPSkillType
	public string boss_skill_prm_value01 { get; set; }
	public string boss_skill_prm_value02 { get; set; }
	/// <summary>
	/// The turn, effect level and invoke columns are strings too and need parsing before any
	/// arithmetic.
	/// </summary>
	public string boss_skill_turn { get; set; }
	public string boss_skill_range_type { get; set; }	// ChrDefine.eSkillRange
	public string boss_skill_size { get; set; }	// ChrDefine.eSkillSize
	public string boss_skill_effect_lv { get; set; }
	public string boss_skill_element { get; set; }	// ChrDefine.eElement
	public string boss_skill_cardtype { get; set; }	// ChrDefine.eCardType
	public string boss_skill_disable_trg { get; set; }	// ChrDefine.eEnemySPSkillDisableTrg
	public string boss_skill_disable_value01 { get; set; }
	public string boss_skill_disable_value02 { get; set; }
	public string boss_skill_invoke { get; set; }
}
