/*
 * Fetches raid banner info. In setParams, the reply is mapped into a static
 * GetRaidBattleBannerResult that every instance shares.
 */
using LitJson;

/// <summary>
/// レイドのバナー情報 (GetRaidBattleBanner)。結果は getGetRaidBattleBannerResult で読む
/// </summary>
public class LoadJsons_GetRaidBattleBanner : ILoadJsonUserNlib< JsonData_GetRaidBattleBanner, GetRaidBattleBannerResult >
{
	/// <summary>
	/// Static, so it keeps the last parsed banner across loader instances. It is null before the
	/// first reply and is never cleared.
	/// </summary>
	static GetRaidBattleBannerResult result;

	public static GetRaidBattleBannerResult getGetRaidBattleBannerResult( ){
		return result;
	}

	public override string getMyApiName( ){
		return ApiTarget.Name.GetRaidBattleBanner.ToString( );
	}

	public override void setParams<T> (T val)
	{
		json = val as JsonData_GetRaidBattleBanner;
		result = JsonMapper.ToObject<GetRaidBattleBannerResult>( json.ToJson( ) );
	}
}

public class JsonData_GetRaidBattleBanner : JsonData { }
