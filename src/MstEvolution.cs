/// <summary>
/// 進化マスタ（キーは進化元のマスタID）
/// </summary>
public class LoadJsons_MstEvolution : ILoadJsonUserDefault<MstEvolution> { }

/// <summary>
/// Up to five material master ids, the resulting master id and the cost, keyed by the source
/// monster's master id.
/// </summary>
[System.Serializable]
public class MstEvolution : ISetting
{
	public string material1 { get; set; }
	public string material2 { get; set; }
	public string material3 { get; set; }
	public string material4 { get; set; }
	public string material5 { get; set; }
	public string evolved_id { get; set; }
	public int synthetic_cost { get; set; }
}
