/// <summary>
/// レベルごとの成長補正（キーはレベル、値は 1/10000 単位、列は 成長タイプ_レアリティ）
/// </summary>
public class LoadJsons_MstGrowCoef : ILoadJsonUserDefault<MstGrowCoef> { }

/// <summary>
/// The column is the growth type then the rarity: grow_type 2 (normal) at rarity 4 reads normal_4.
/// Values are in 1/10000, so 10000 is a factor of 1.0 and 12500 is 1.25.
/// </summary>
[System.Serializable]
public class MstGrowCoef : ISetting
{
	public int fast_1 { get; set; }
	public int fast_2 { get; set; }
	public int fast_3 { get; set; }
	public int fast_4 { get; set; }
	public int fast_5 { get; set; }
	public int fast_6 { get; set; }
	public int normal_1 { get; set; }
	public int normal_2 { get; set; }
	public int normal_3 { get; set; }
	public int normal_4 { get; set; }
	public int normal_5 { get; set; }
	public int normal_6 { get; set; }
	public int slow_1 { get; set; }
	public int slow_2 { get; set; }
	public int slow_3 { get; set; }
	public int slow_4 { get; set; }
	public int slow_5 { get; set; }
	public int slow_6 { get; set; }
}
