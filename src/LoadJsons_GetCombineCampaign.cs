/// <summary>
/// 合成キャンペーン (GetCombineCampaign)
/// </summary>
public class LoadJsons_GetCombineCampaign : ILoadJsonUserNlib< JsonData_GetCombineCampaign, CombineCampaign >
{
	/// <summary>
	/// Supplies the API name as the enum member's text, "GetCombineCampaign".
	/// </summary>
	public override string getMyApiName( ){
		return ApiTarget.Name.GetCombineCampaign.ToString( );
	}
}

/// <summary>
/// Empty JsonData subclass that gives this loader its own JSON type argument.
/// </summary>
public class JsonData_GetCombineCampaign : LitJson.JsonData { }
