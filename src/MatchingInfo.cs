/// <summary>
/// マッチング (部屋) の情報: StartMatching / GetMatchingList / JoinMatching の data の行。
/// 部屋のサーバーは LoaderSetting の room_host / room_port
/// </summary>
[System.Serializable]
public class MatchingInfo : ISetting
{
	public uint matchingId;
	public string gameuserId;		// 部屋を作った人
	public string serverVersion;
	public string pass;
	public string roomId;

	/// <summary>
	/// 最後に読んだマッチングの一件目 (無ければ null)
	/// </summary>
	public static MatchingInfo First()
	{
		return ISettingGetter<JsonData_Matching, MatchingInfo>.table("0");
	}
}

public class JsonData_Matching : LitJson.JsonData { }
