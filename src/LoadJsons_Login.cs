/*
 * Logs in with the stored account. The post sends app_id and password from Account.Param, and on
 * result_code 0 the response container goes to Account.Activate.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// ログイン API (Login)。保存したアカウントでログインし、セッションを Account に入れる
/// </summary>
public class LoadJsons_Login : ILoadJsonUserNlib<JsonData, LoginCheckparams>
{
	public override string getMyApiName()
	{
		return ApiTarget.Name.Login.ToString();
	}

	// セッションエラーで止まっている通信より先に通す
	public override bool isFastLoad()
	{
		return true;
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		LoginCheckparams p = Account.Param;
		return new Dictionary<string, object>{ {"app_id", p.app_id}, {"password", p.password} };
	}

	public override void setParams<T>(T val)
	{
		json = val as JsonData;
	}

	public override void OnLoad()
	{
		// Activate runs before base.OnLoad, so the session is already set when the base handling
		// runs.
		if (response_container.result_code == 0) {
			Account.Activate(response_container);
		}
		base.OnLoad();
	}
}
