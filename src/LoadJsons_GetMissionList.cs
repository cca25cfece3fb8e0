/// <summary>
/// ミッション情報 (GetMissionInfo)
/// </summary>
public class LoadJsons_GetMissionList : ILoadJsonUserNlib< JsonData_GetMissionList, MissionInfo >
{
	/// <summary>
	/// Sent as the enum member GetMissionInfo; the class name differs from it.
	/// </summary>
	public override string getMyApiName( ){
		return ApiTarget.Name.GetMissionInfo.ToString( );
	}
}

/// <summary>
/// Empty JSON type for this loader.
/// </summary>
public class JsonData_GetMissionList : LitJson.JsonData { }
