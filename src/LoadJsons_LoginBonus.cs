using LitJson;

/// <summary>
/// ログインボーナス API (GetLoginBonus)。今日の分があれば seet に入る
/// (もう受け取っていれば 110002 GAME_NO_LOGIN_BONUS になり seet は null のまま)
/// </summary>
public class LoadJsons_LoginBonus : ILoadJsonUserNlib<JsonData, LoginBonusSeet>
{
	public LoginBonusSeet seet;

	public override string getMyApiName()
	{
		return ApiTarget.Name.GetLoginBonus.ToString();
	}

	public override void setParams<T>(T val)
	{
		json = val as JsonData;
		seet = JsonMapper.ToObject<LoginBonusSeet>(json.ToJson());
	}

	// 受け取り済み (110002) はエラー画面にせず、seet のないまま次へ
	protected override bool isErrorDialogView()
	{
		return response_container.result_code != 110002 && base.isErrorDialogView();
	}
}
