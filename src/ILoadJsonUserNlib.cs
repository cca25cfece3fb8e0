/*
 * Base for server API loaders. Awake records the instance, Start queues it, and Load posts to the
 * API named by getMyApiName. getPostMessage builds the request body. setParams keeps the response
 * in json and rebuilds the shared ISettingGetter<TJson, TSetting> table.
 */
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
		// Subclass parameters overwrite any base entry that has the same key.
		foreach (KeyValuePair<string, object> kv in getNlibPostParameter()) {
			p[kv.Key] = kv.Value;
		}
		// Session fields are written last, so they win over any parameter of the same name from
		// getNlibPostParameter.
		LoginCheckparams account = Account.Param;
		p["gameuser_id"] = account.gameuser_id;
		p["session_key"] = account.session_key;
		p["session_id"] = account.session_id;
		p["session_id2"] = account.session_id2;
		return p;
	}

	public override void setParams<T>(T val)
	{
		// If the response is not a TJson, json becomes null and Set then empties the table.
		json = val as TJson;
		ISettingGetter<TJson, TSetting>.Set(json as JsonData);
	}

	protected override string getLoadName()
	{
		return getMyApiName();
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
