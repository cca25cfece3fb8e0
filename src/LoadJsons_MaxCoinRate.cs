/// <summary>
/// 売却・メダルのコイン倍率 (Data/MaxCoinRate.json)
/// </summary>
public class LoadJsons_MaxCoinRate : ILoadJsonUserDefault<MaxCoinRate> { }

/// <summary>
/// One setting row; a rate of 150 means one and a half times.
/// </summary>
[System.Serializable]
public class MaxCoinRate : ISetting
{
	public int rate;	// ％
}
