using System.Collections.Generic;
using LitJson;

/// <summary>
/// サーバー API の読み込み。Start で通信キューに入り、POST {Api}{getMyApiName()} に
/// セッション (gameuser_id, session_key, session_id, session_id2) と getNlibPostParameter() を送る。
/// 応答の data は json に入れ、ISettingGetter&lt;TJson, TSetting&gt; の表にする。
/// GetInstance は型ごとに最後に作られたもの
/// </summary>
public abstract class ILoadJsonUserNlib<TJson, TSetting> : ILoadJsonUser where TJson : class
{
	static ILoadJsonUserNlib<TJson, TSetting> instance;

	public static ILoadJsonUserNlib<TJson, TSetting> GetInstance()
	{
		return instance;
	}

	public TJson json;

	public abstract string getMyApiName();

	protected virtual Dictionary<string, object> getNlibPostParameter()
	{
		return new Dictionary<string, object>();
	}

	public override LoaderSetting.pathType getStreamType()
	{
		return LoaderSetting.pathType.Api;
	}

	public override void Load()
	{
		Load<TJson, LoadJsonsNlib>(LoaderSetting_Method.getApiPath(getMyApiName(), getStreamType()));
	}

	public override Dictionary<string, object> getPostMessage()
	{
		Dictionary<string, object> p = base.getPostMessage();
		foreach (KeyValuePair<string, object> kv in getNlibPostParameter()) {
			p[kv.Key] = kv.Value;
		}
		LoginCheckparams account = Account.Param;
		p["gameuser_id"] = account.gameuser_id;
		p["session_key"] = account.session_key;
		p["session_id"] = account.session_id;
		p["session_id2"] = account.session_id2;
		return p;
	}

	public override void setParams<T>(T val)
	{
		json = val as TJson;
		ISettingGetter<TJson, TSetting>.Set(json as JsonData);
	}

	/// <summary>
	/// ログイン・リトライで復帰中と、エラーのダイアログで選ぶまでは読み込み終了にしない
	/// </summary>
	public override bool isLoaded()
	{
		return base.isLoaded() && isUnRecovering() && !isErrorDialog;
	}

	bool isErrorDialog = false;

	/// <summary>
	/// 通信・応答の失敗 (toError を含む)。エラー画面 "ILoadJsonUserNlib.getMessage" ({0} result_code, {1} API 名):
	/// リトライで同じ要求を送り直し、タイトルへで LLState_BootFrame
	/// </summary>
	public override void OnError(object message)
	{
		base.OnError(message);
		if (!isErrorDialogView()) {
			return;
		}
		isErrorDialog = true;
		string[] strtsmessage = getMessage();
		DialogController.setActive(new string[]{ strtsmessage[0], strtsmessage[1] }, new Dictionary<DialogController.selector, DialogController.Customize>{
			{ DialogController.selector.yes, new DialogController.Customize(){ text = strtsmessage[2], action = ()=>{
				isErrorDialog = false;
				DialogController.setActive(false, false);
				Reload();
			} } },
			{ DialogController.selector.no, new DialogController.Customize(){ text = strtsmessage[3], action = ()=>{
				isErrorDialog = false;
				DialogController.setActive(false, false);
				BackGroundFrame.next_state = new LLState_BootFrame();
			} } }
		});
	}

	string[] getMessage()
	{
		return Messages.get(LocationEntityBase<BackGroundFrame>.getInstance().transform, "ILoadJsonUserNlib.getMessage", response_container.result_code, getMyApiName()).Split(',');
	}

	/// <summary>
	/// エラー画面を出すか。テーブルの復帰処理 (toLogin / toTitle / toRetry) 中と、呼び出し元が自分で答えるもの (override) は出さない
	/// </summary>
	protected virtual bool isErrorDialogView()
	{
		return !RecoverActions.Contains(LoadRecoverActions.ActionType.toLogin)
			&& !RecoverActions.Contains(LoadRecoverActions.ActionType.toTitle)
			&& !RecoverActions.Contains(LoadRecoverActions.ActionType.toRetry);
	}

	public override void Awake()
	{
		instance = this;
	}

	// 呼び出し元が AddComponent の後で値を入れるので、キューに入れるのは Start
	protected virtual void Start()
	{
		LoadStreamAccessManager.AddInstance(this);
	}
}
