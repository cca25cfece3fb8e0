/// <summary>
/// ストーリーの章の一覧 (Data/AdvList.json、キーは章の番号)。振り返り (その他 > ストーリー) で使う
/// </summary>
public class LoadJsons_AdvList : ILoadJsonUserDefault<AdvList> { }

[System.Serializable]
public class AdvList : ISetting
{
	public string index { get; set; }
	public string name { get; set; }
}
