using System;

/// <summary>
/// 受注中のミッション (GetMissionInfo の行)
/// </summary>
[Serializable]
public class MissionInfo : ISetting
{
	public int missionId;
	public string name;
	public bool isClear;		// 達成して報酬が未受取
}
