/// <summary>
/// イベントストーリーの章の一覧 (Data/AdvList2.json)
/// </summary>
public class LoadJsons_AdvList2 : ILoadJsonUserDefault<AdvList2> { }

[System.Serializable]
public class AdvList2 : AdvList { }
