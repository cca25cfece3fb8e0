/*
 * Names the medal exchange API and declares the MedalId row shape. No other behavior is
 * overridden.
 */
using LitJson;

/// <summary>
/// メダルで交換できるモンスターの一覧 (GetMedalExchangeInfo)
/// </summary>
public class LoadJsons_MedalId : ILoadJsonUserNlib<JsonData, LoadJsons_MedalId.MedalId>
{
	[System.Serializable]
	public class MedalId : ISetting
	{
		public int inventoryId;
		public int medal;	// 必要なメダルの数
	}

	public override string getMyApiName()
	{
		return ApiTarget.Name.GetMedalExchangeInfo.ToString();
	}
}
