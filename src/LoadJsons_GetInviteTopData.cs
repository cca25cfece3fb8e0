/*
 * Requests the invite top data. In setParams, the response JSON is mapped into a fresh InviteTop
 * kept in result, which stays null until a response arrives.
 */
using LitJson;

/// <summary>
/// フレンド招待のトップ (GetInviteTopData): 自分の招待コードと招待した人数
/// </summary>
public class LoadJsons_GetInviteTopData : ILoadJsonUserNlib<JsonData, LoadJsons_GetInviteTopData.InviteTop>
{
	[System.Serializable]
	public class InviteTop
	{
		public string invite_code;
		public int invite_count;
	}

	public InviteTop result;

	public override string getMyApiName()
	{
		return ApiTarget.Name.GetInviteTopData.ToString();
	}

	public override void setParams<T>(T val)
	{
		json = val as JsonData;
		result = JsonMapper.ToObject<InviteTop>(json.ToJson());
	}
}
