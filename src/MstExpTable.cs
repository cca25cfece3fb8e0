/// <summary>
/// 素材にしたときの基礎経験値（キーはレベル、列はレアリティ）
/// </summary>
public class LoadJsons_MstExpTable : ILoadJsonUserDefault<MstExpTable> { }

/// <summary>
/// exp_tableN is the base exp a rarity-N material gives at the row's level, with columns 1 to 6.
/// </summary>
[System.Serializable]
public class MstExpTable : ISetting
{
	public int exp_table1 { get; set; }
	public int exp_table2 { get; set; }
	public int exp_table3 { get; set; }
	public int exp_table4 { get; set; }
	public int exp_table5 { get; set; }
	public int exp_table6 { get; set; }
}
