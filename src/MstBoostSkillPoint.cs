/// <summary>
/// ブーストスキルポイント（キーはレベル）
/// </summary>
public class LoadJsons_MstBoostSkillPoint : ILoadJsonUserDefault<MstBoostSkillPoint> { }

/// <summary>
/// One row per level; point is the boost skill point for that level.
/// </summary>
[System.Serializable]
public class MstBoostSkillPoint : ISetting
{
	public int point { get; set; }
}
