/// <summary>
/// ユーザーのカテゴリ（マップ）の状態 (GetMapList)。QuestCategTrn.mergeMaster でマスタへ合わせる
/// </summary>
public class LoadJsons_QuestCategTrn : ILoadJsonUserNlib< JsonData_QuestCategTrn, QuestCategTrn >
{
	/// <summary>
	/// Sent as the GetMapList API; the rows come back as QuestCategTrn.
	/// </summary>
	public override string getMyApiName( ){
		return ApiTarget.Name.GetMapList.ToString( );
	}
}

/// <summary>
/// Empty JSON type for this loader.
/// </summary>
public class JsonData_QuestCategTrn : LitJson.JsonData { }
