/*
 * Posts one monster's inventory id for evolution. onFinish then receives the evolved monster,
 * decoded from the response, when the result code and the data status are both zero, and null
 * otherwise.
 */
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 進化実行 (EvolveInventory)。素材とお金はサーバーが引く。進化後のモンスターを onFinish に渡す (断られたら null)
/// </summary>
public class LoadJsons_EvolveInventory : ILoadJsonUserNlib<JsonData_EvolveInventory, TrnMonster>
{
	public string user_inventory_id;
	public Action<TrnMonster> onFinish;

	public override string getMyApiName()
	{
		return ApiTarget.Name.EvolveInventory.ToString();
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		Dictionary<string, object> post = new Dictionary<string, object>();
		post.Add("user_inventory_id", user_inventory_id);
		return post;
	}

	public override void setParams<T>(T val)
	{
		json = val as JsonData_EvolveInventory;
	}

	public override void OnLoad()
	{
		base.OnLoad();
		if (onFinish != null) {
			// A failure in either the request result or the data status gives null.
			bool ok = response_container.result_code == 0 && response_container.data_status == 0;
			// The JSON is round-tripped through text to map it onto TrnMonster.
			onFinish(ok ? JsonMapper.ToObject<TrnMonster>(json.ToJson()) : null);
		}
	}
}

/// <summary>
/// This empty subclass of JsonData serves as a distinct type argument for this loader's response.
/// </summary>
public class JsonData_EvolveInventory : LitJson.JsonData { }
