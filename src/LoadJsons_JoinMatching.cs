/*
 * Joins an open room by posting matching_id. The reply maps to MatchingInfo through the same
 * JsonData_Matching type that StartMatching uses.
 */
using System.Collections.Generic;

/// <summary>
/// 募集中の部屋に入る (JoinMatching)
/// </summary>
public class LoadJsons_JoinMatching : ILoadJsonUserNlib< JsonData_Matching, MatchingInfo >
{
	public uint matching_id;

	public override string getMyApiName( ){
		return ApiTarget.Name.JoinMatching.ToString( );
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		Dictionary<string, object> post = new Dictionary<string,object>();
		post.Add( "matching_id", matching_id );
		return post;
	}
}
