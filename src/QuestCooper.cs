/*
 * Requests the helper list, posting mMode as "mode", and parses the reply into QuestCooper
 * entries, which add a type and a point value to friend data; QuestCooperGetter reads them through
 * the generic setting getter.
 */
using UnityEngine;
using System.Collections.Generic;


public class LoadJsons_QuestCooper : ILoadJsonUserNlib< JsonData_QuestCooper, QuestCooper >
{
	public  enum eType
	{
		/// <summary>
		/// Numbering starts at 1, so Friend is 2 and Other is 3.
		/// </summary>
		Guild = 1,
		Friend,
		Other,
	}
	
	public int    	mMode;
	public readonly string REMOVE_JSON_PARAMS = " gone ";
	
	public override string getMyApiName( ){
		return ApiTarget.Name.GetHelperList.ToString( );
	}
	
	protected override Dictionary<string, object> getNlibPostParameter()
	{
		Dictionary<string, object> post = new Dictionary<string,object>();
		post.Add( "mode", this.mMode );
		return post;
	}
}

public class JsonData_QuestCooper : LitJson.JsonData { }

[System.Serializable]
public class QuestCooper : FriendData
{
	public int type;			// 1=guild, 2=おともだち, 3=他人
	public int point;			// 協力者ポイント
}

public class QuestCooperGetter : ISettingGetter<JsonData_QuestCooper, QuestCooper> { }
