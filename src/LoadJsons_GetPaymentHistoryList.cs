/*
 * Names the payment history API and declares the History row shape. setParams is not overridden,
 * so row handling stays with the base class.
 */
using LitJson;

/// <summary>
/// 決済履歴 (GetPaymentHistoryList)。行は新しい順
/// </summary>
public class LoadJsons_GetPaymentHistoryList : ILoadJsonUserNlib<JsonData, LoadJsons_GetPaymentHistoryList.History>
{
	[System.Serializable]
	public class History : ISetting
	{
		public string name;
		public int price;
		public long date;	// UNIX 時間 (秒)
	}

	public override string getMyApiName()
	{
		return ApiTarget.Name.GetPaymentHistoryList.ToString();
	}
}
