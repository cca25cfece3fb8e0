/// <summary>
/// ギミックのスキル（キーは MstGimmick.gmk_skill）
/// </summary>
public class LoadJsons_GimmickSkillSetting : ILoadJsonUserDefault<GimmickSkillSetting> { }

/// <summary>
/// Declares no members. It serves only as the row type that the loader tables by key.
/// </summary>
[System.Serializable]
public class GimmickSkillSetting : ISetting
{
}
