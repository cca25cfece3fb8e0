/*
 * Fetches the prize list for gacha_id. setParams keeps the raw JsonData, and OnLoad, after
 * base.OnLoad, maps it to a GetGachaPrizeList and passes that to onFinish.
 */
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// ガチャの排出一覧 (GetGachaPrizeList)。読めたら onFinish
/// </summary>
public class LoadJsons_GetGachaPrizeList : ILoadJsonUserNlib<JsonData_GetGachaPrizeList, GetGachaPrizeList>
{
	public int gacha_id;
	/// <summary>
	/// Called with a freshly mapped object on each successful load. If it is left null, the
	/// response is never mapped at all.
	/// </summary>
	public Action<GetGachaPrizeList> onFinish;

	public override string getMyApiName()
	{
		return ApiTarget.Name.GetGachaPrizeList.ToString();
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		Dictionary<string, object> post = new Dictionary<string, object>();
		post.Add("gacha_id", gacha_id);
		return post;
	}

	public override void setParams<T>(T val)
	{
		json = val as JsonData_GetGachaPrizeList;
	}

	public override void OnLoad()
	{
		base.OnLoad();
		if (onFinish != null && response_container.data_status == 0) {
			onFinish(JsonMapper.ToObject<GetGachaPrizeList>(json.ToJson()));
		}
	}
}

public class JsonData_GetGachaPrizeList : LitJson.JsonData { }
