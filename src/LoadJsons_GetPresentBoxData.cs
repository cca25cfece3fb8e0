/*
 * Names the present box API and declares the Present row shape. Nothing else is overridden, so
 * parsing rows stays with the base class.
 */
using LitJson;

/// <summary>
/// プレゼントボックスの中身 (GetPresentBoxData)
/// </summary>
public class LoadJsons_GetPresentBoxData : ILoadJsonUserNlib<JsonData, LoadJsons_GetPresentBoxData.Present>
{
	[System.Serializable]
	public class Present : ISetting
	{
		public int present_id;
		public int category;	// PresentListItem.Category
		public int item_id;
		public int num;
		public string message;
		public long limit_date;	// UNIX 時間 (秒)
	}

	public override string getMyApiName()
	{
		return ApiTarget.Name.GetPresentBoxData.ToString();
	}
}
