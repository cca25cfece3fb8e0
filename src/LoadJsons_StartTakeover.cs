using System;
using LitJson;

/// <summary>
/// 引き継ぎの開始 (StartTakeover): 発行済みの引き継ぎ ID と期限 (未発行は takeover_id が空)。結果は result
/// </summary>
public class LoadJsons_StartTakeover : ILoadJsonUserNlib<JsonData, LoadJsons_StartTakeover.Takeover>
{
	[Serializable]
	public class Takeover
	{
		public string takeover_id;
		public long limit_date;	// UNIX 時間 (秒)
	}

	public static Takeover result;

	public override string getMyApiName()
	{
		return ApiTarget.Name.StartTakeover.ToString();
	}

	public override void setParams<T>(T val)
	{
		json = val as JsonData;
		if (response_container.result_code == 0 && response_container.data_status == 0) {
			result = JsonMapper.ToObject<Takeover>(json.ToJson());
		}
	}
}
