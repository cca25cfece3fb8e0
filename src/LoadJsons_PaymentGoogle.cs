/*
 * Sends product_id and receipt for verification by the server. setParams maps the reply to a
 * PaymentResult, which getPaymentResult returns only while result_code and data_status are both 0.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 課金プラグインのレシートをサーバーで確かめ、石を反映する (PaymentGoogle)。結果は getPaymentResult (未着・失敗は null)
/// </summary>
public class LoadJsons_PaymentGoogle : ILoadJsonUserNlib<JsonData, PaymentResult>
{
	/// <summary>
	/// Both fields are posted exactly as set, and getNlibPostParameter reads them each time it
	/// builds the post.
	/// </summary>
	public string product_id;
	public string receipt;
	PaymentResult result;

	public PaymentResult getPaymentResult()
	{
		return (response_container.result_code == 0 && response_container.data_status == 0) ? result : null;
	}

	public override string getMyApiName()
	{
		return ApiTarget.Name.PaymentGoogle.ToString();
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		return new Dictionary<string, object>() { { "product_id", product_id }, { "receipt", receipt } };
	}

	public override void setParams<T>(T val)
	{
		json = val as JsonData;
		result = JsonMapper.ToObject<PaymentResult>(json.ToJson());
	}
}
