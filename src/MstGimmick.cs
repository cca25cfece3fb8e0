/// <summary>
/// ギミックマスタ（キーは GimmickSetting.type）
/// 配置要素(UriElement)へ名前の一致するプロパティが反射でコピーされる
/// </summary>
public class LoadJsons_MstGimmick : ILoadJsonUserDefault<MstGimmick> { }

/// <summary>
/// The copy to the placed element matches property names, so renaming a property here stops that
/// value from arriving. No error is raised; the renamed value is simply not copied. The int and
/// float types must also fit the JSON values.
/// </summary>
[System.Serializable]
public class MstGimmick : ISetting
{
	public string assetbundle { get; set; }
	public string resource { get; set; }
	public string gmk_name { get; set; }
	public int gmk_atk { get; set; }
	public int gmk_def { get; set; }
	public int add_attack { get; set; }
	public int add_speed { get; set; }
	public int add_recovery { get; set; }
	public float gmk_accel { get; set; }
	public float gmk_accel_second { get; set; }
	public float gmk_spdmax { get; set; }
	public float gmk_spdmax_conf { get; set; }
	public float gmk_fatigue { get; set; }
	public float gmk_fatigue_second { get; set; }
	public float gmk_power { get; set; }
	public float gmk_power_conf { get; set; }
	public int gmk_break_count { get; set; }
	public string gmk_skill { get; set; }	// GimmickSkillSetting のキー
}
