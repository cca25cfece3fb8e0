/// <summary>
/// ホームのバナー一覧 (GetBannerInfoData)
/// </summary>
public class LoadJsons_BannerList : ILoadJsonUserNlib< JsonData_BannerList, BannerList >
{
	/// <summary>
	/// The API name is the text of the GetBannerInfoData enum value; responses map to BannerList.
	/// </summary>
	public override string getMyApiName( ){
		return ApiTarget.Name.GetBannerInfoData.ToString( );
	}
}
