/// <summary>
/// 共通定義マスタ（キー "common"）
/// </summary>
public class LoadJsons_MstDefines : ILoadJsonUserDefault<MstDefines> { }

[System.Serializable]
public class MstDefines : ISetting
{
	public bool review_bool { get; set; }	// 審査用ビルド
}
