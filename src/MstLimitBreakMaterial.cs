/// <summary>
/// 限界突破マスタ（キーはマスタID）
/// </summary>
public class LoadJsons_MstLimitBreakMaterial : ILoadJsonUserDefault<MstLimitBreakMaterial> { }

[System.Serializable]
public class MstLimitBreakMaterial : ISetting
{
	/// <summary>
	/// A percentage, so 10 means +10%.
	/// </summary>
	public float limitbreak_param_rate { get; set; }	// ％
	public int limit_break { get; set; }	// 最大回数
	/// <summary>
	/// material_inventory_id_N pairs with rate_N. Rates are strings that the callers convert.
	/// </summary>
	public string material_inventory_id_1 { get; set; }
	public string material_inventory_id_2 { get; set; }
	public string material_inventory_id_3 { get; set; }
	public string material_inventory_id_4 { get; set; }
	public string material_inventory_id_5 { get; set; }
	public string material_inventory_id_6 { get; set; }
	public string material_inventory_id_7 { get; set; }
	public string material_inventory_id_8 { get; set; }
	public string material_inventory_id_9 { get; set; }
	public string material_inventory_id_10 { get; set; }
	public string rate_1 { get; set; }
	public string rate_2 { get; set; }
	public string rate_3 { get; set; }
	public string rate_4 { get; set; }
	public string rate_5 { get; set; }
	public string rate_6 { get; set; }
	public string rate_7 { get; set; }
	public string rate_8 { get; set; }
	public string rate_9 { get; set; }
	public string rate_10 { get; set; }
}
