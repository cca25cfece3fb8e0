/// <summary>
/// 章ごとの話の一覧 (Data/AdvSubList.json)。event_id は VSequence のシーン番号
/// </summary>
public class LoadJsons_AdvSubList : ILoadJsonUserDefault<AdvSubList> { }

[System.Serializable]
public class AdvSubList : ISetting
{
	public string index { get; set; }
	public string adv_index { get; set; }	// 章 (AdvList.index)
	public string name { get; set; }
	public int event_id { get; set; }
}
