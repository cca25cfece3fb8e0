/// <summary>
/// クエストのカテゴリ（マップ）のマスタ。active は QuestCategTrn.mergeMaster がサーバーの値で上書きする
/// </summary>
public class LoadJsons_QuestCategList : ILoadJsonUserDefault<QuestCategList> { }

[System.Serializable]
public class QuestCategList : QuestInfo
{
	public string name { get; set; }
	public bool active { get; set; }
	public bool isEvent { get; set; }	// イベントのマップ (でなければストーリー)
}
