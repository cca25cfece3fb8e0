/// <summary>
/// イベントストーリーの話の一覧 (Data/AdvSubList2.json)
/// </summary>
public class LoadJsons_AdvSubList2 : ILoadJsonUserDefault<AdvSubList2> { }

[System.Serializable]
public class AdvSubList2 : AdvSubList { }
