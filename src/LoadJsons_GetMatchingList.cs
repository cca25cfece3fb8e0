/// <summary>
/// クエストの募集中の部屋の一覧 (GetMatchingList)。送るものは StartMatching と同じ
/// </summary>
public class LoadJsons_GetMatchingList : LoadJsons_StartMatching
{
	public override string getMyApiName( ){
		return ApiTarget.Name.GetMatchingList.ToString( );
	}
}
