using System.Collections.Generic;

/// <summary>
/// アカウントの登録し直し API (FixCreateAccount)。ログインが 40004 (ACCOUNT_NEED_FIX) の時、
/// 保存した app_id とパスワードで登録し、返った gameuser_id で保存し直す
/// </summary>
public class LoadJsons_FixCreateAccount : LoadJsons_CreateAccount
{
	public override string getMyApiName()
	{
		return ApiTarget.Name.FixCreateAccount.ToString();
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		LoginCheckparams p = Account.Param;
		Account.createTmp = new LoginCheckparams{ app_id = p.app_id, password = p.password };
		return base.getNlibPostParameter();
	}
}
