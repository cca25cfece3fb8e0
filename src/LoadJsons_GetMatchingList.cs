using System.Collections.Generic;

/// <summary>
/// クエストの募集中の部屋の一覧 (GetMatchingList)
/// </summary>
public class LoadJsons_GetMatchingList : ILoadJsonUserNlib< JsonData_Matching, MatchingInfo >
{
	public int map_id, part_id, quest_id;

	public override string getMyApiName( ){
		return ApiTarget.Name.GetMatchingList.ToString( );
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		Dictionary<string, object> post = new Dictionary<string,object>();
		post.Add( "map_id", map_id );
		post.Add( "part_id", part_id );
		post.Add( "quest_id", quest_id );
		return post;
	}
}
