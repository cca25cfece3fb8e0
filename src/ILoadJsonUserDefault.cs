/*
 * Base for loaders of master-data JSON. Awake records the instance and Start queues it with
 * LoadStreamAccessManager. Load fetches the file named after the setting type, and setParams fills
 * the shared ISettingGetter<JsonData, TSetting> table that Get and GetAll read.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// JSON ファイル (Data/{TSetting の型名}.json) の設定を読み、ISettingGetter&lt;JsonData, TSetting&gt;
/// の表にする。GetInstance は型ごとに最後に作られたもの
/// </summary>
public abstract class ILoadJsonUserDefault<TSetting> : ILoadJsonUser
{
	static ILoadJsonUserDefault<TSetting> instance;

	public static ILoadJsonUserDefault<TSetting> GetInstance()
	{
		return instance;
	}

	public TSetting Get(string key)
	{
		return ISettingGetter<JsonData, TSetting>.table(key);
	}

	public Dictionary<string, TSetting> GetAll()
	{
		return ISettingGetter<JsonData, TSetting>.GetAll();
	}

	protected virtual string getMyFileName()
	{
		// Override this to load a file that is not named after the row type. Both the request path
		// and the load name use it.
		return typeof(TSetting).Name;
	}

	protected override string getLoadName()
	{
		return getMyFileName() + ".json";
	}

	public override LoaderSetting.pathType getStreamType()
	{
		return LoaderSetting.pathType.Json;
	}

	public override void Load()
	{
		Load<JsonData, LoadJsonsDefault>(LoaderSetting_Method.getApiPath(getMyFileName(), getStreamType()));
	}

	public override void setParams<T>(T val)
	{
		ISettingGetter<JsonData, TSetting>.Set(val as JsonData);
	}

	public override void Awake()
	{
		instance = this;
	}

	protected virtual void Start()
	{
		LoadStreamAccessManager.AddInstance(this);
	}
}
