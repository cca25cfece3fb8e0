/*
 * Names the quest play data API and declares the Trajectory row, which pairs a string quest_id
 * with is_clear. Nothing else is overridden.
 */
using LitJson;

/// <summary>
/// プレイの軌跡: クリアしたクエストの一覧 (GetQuestPlayData)。ストーリーの見返しで開放済みの話を決める
/// </summary>
public class LoadJsons_TrajectoryList : ILoadJsonUserNlib<JsonData, LoadJsons_TrajectoryList.Trajectory>
{
	[System.Serializable]
	public class Trajectory : ISetting
	{
		public string quest_id;	// UtilityGame.GetQuestId の形
		public bool is_clear;
	}

	public override string getMyApiName()
	{
		return ApiTarget.Name.GetQuestPlayData.ToString();
	}
}
