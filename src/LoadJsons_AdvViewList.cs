/// <summary>
/// 振り返りで見られるシーン (Data/AdvViewList.json、キーはシーン番号)。種類は LPDOTHERADVSUBLIST_* の見出し
/// </summary>
public class LoadJsons_AdvViewList : ILoadJsonUserDefault<AdvViewList> { }

[System.Serializable]
public class AdvViewList : ISetting
{
	public int event_id { get; set; }
	public int type { get; set; }	// 0:開始 1:初勝利 2:終局
}
