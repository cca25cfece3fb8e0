/*
 * Names the mission detail API and declares the MissionDetail row shape. Nothing else is
 * overridden, so rows follow the base class handling.
 */
using LitJson;

/// <summary>
/// ミッションの詳細 (GetMissionDetailInfo)
/// </summary>
public class LoadJsons_MissionDetail : ILoadJsonUserNlib<JsonData, LoadJsons_MissionDetail.MissionDetail>
{
	[System.Serializable]
	public class MissionDetail : ISetting
	{
		public int mission_id;
		public string name;
		public int progress;
		public int goal;
	}

	public override string getMyApiName()
	{
		return ApiTarget.Name.GetMissionDetailInfo.ToString();
	}
}
