/*
 * Creates an account, reusing the same temporary credentials across retries. It saves the account
 * once the server accepts it, and then continues as a login.
 */
using System.Collections.Generic;

/// <summary>
/// アカウント作成 API (CreateAccount)。端末で作った app_id とパスワード (Account.createTmp) を送り、
/// サーバーが決めた gameuser_id を付けて保存してからログインする
/// </summary>
public class LoadJsons_CreateAccount : LoadJsons_Login
{
	public override string getMyApiName()
	{
		return ApiTarget.Name.CreateAccount.ToString();
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		if (!Account.isCreatedTmp) {
			// The credentials are 32 and 16 random characters, made only once, so a retry sends
			// the same pair. FixCreateAccount fills createTmp from the saved account before
			// calling this.
			Account.createTmp = new LoginCheckparams{ app_id = Utility.GetRandomString(32), password = Utility.GetRandomString(16) };
		}
		return new Dictionary<string, object>{ {"app_id", Account.createTmp.app_id}, {"password", Account.createTmp.password} };
	}

	public override void OnLoad()
	{
		if (response_container.result_code == 0) {
			// The id and save happen only on result code 0, and before the login handling in
			// base.OnLoad.
			Account.createTmp.gameuser_id = response_container.gameuser_id;
			Account.SaveAccount();
		}
		base.OnLoad();
	}
}
