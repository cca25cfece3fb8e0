/// <summary>
/// ギミックの配置設定（キーは配置名、type は MstGimmick のキー）
/// </summary>
public class LoadJsons_GimmickSetting : ILoadJsonUserDefault<GimmickSetting> { }

[System.Serializable]
public class GimmickSetting : ISetting
{
	public string type { get; set; }
}
