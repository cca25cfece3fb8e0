/// <summary>
/// カードのレベルごとの累計経験値（キーはレベル、列はレアリティ）
/// </summary>
public class LoadJsons_MstBuildUp : ILoadJsonUserDefault<MstBuildUp> { }

/// <summary>
/// Cumulative exp needed to reach the row's level; total_expN is the column for rarity N, with six
/// rarities.
/// </summary>
[System.Serializable]
public class MstBuildUp : ISetting
{
	public int total_exp1 { get; set; }
	public int total_exp2 { get; set; }
	public int total_exp3 { get; set; }
	public int total_exp4 { get; set; }
	public int total_exp5 { get; set; }
	public int total_exp6 { get; set; }
}
