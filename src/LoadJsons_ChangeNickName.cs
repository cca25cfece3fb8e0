/*
 * Posts the nickname with the suffix flag. It keeps the response status in data_status and stores
 * the decoded result in a static field that getChangeNickNameResult returns.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// ニックネーム変更 (ChangeNickName)。data_status は応答の状態 (ApiDataStatus.DataStatus)、結果は getChangeNickNameResult
/// </summary>
public class LoadJsons_ChangeNickName : ILoadJsonUserNlib<JsonData, ChangeNickName>
{
	public string nickname;
	public int send_auto_suffix;	// 1: 同名には連番を付ける
	public int data_status;
	/// <summary>
	/// The field is static, so it holds the last response of any instance.
	/// </summary>
	static ChangeNickName result;

	public static ChangeNickName getChangeNickNameResult()
	{
		return result;
	}

	public override string getMyApiName()
	{
		return ApiTarget.Name.ChangeNickName.ToString();
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		return new Dictionary<string, object>() { { "nickname", nickname }, { "send_auto_suffix", send_auto_suffix } };
	}

	public override void OnDataStatus(int status)
	{
		// data_status keeps only the latest status reported for this request.
		data_status = status;
	}

	public override void setParams<T>(T val)
	{
		json = val as JsonData;
		// The JSON is round-tripped through text to map it onto ChangeNickName.
		result = JsonMapper.ToObject<ChangeNickName>(json.ToJson());
	}
}
