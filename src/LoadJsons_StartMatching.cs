/*
 * Opens a co-op room by posting map_id, part_id and quest_id. LoadJsons_GetMatchingList inherits
 * this post unchanged and only swaps the API name.
 */
using System.Collections.Generic;

/// <summary>
/// 協力クエストの部屋を作って募集する (StartMatching)
/// </summary>
public class LoadJsons_StartMatching : ILoadJsonUserNlib< JsonData_Matching, MatchingInfo >
{
	public int map_id, part_id, quest_id;

	public override string getMyApiName( ){
		return ApiTarget.Name.StartMatching.ToString( );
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
