/*
 * Base for XML loaders. setAction stores the success and failure callbacks, and Load(name) builds
 * the path and queues the loader. The queued Load reads an XmlDocument into data through
 * setParams. OnLoad or OnError then runs the matching callback.
 */
using System;
using System.Xml;

/// <summary>
/// XML (設定・メッセージ) の読み込み。名前から getApiPath で URL を作り、通信キューに入れる。
/// 読めたら setAction の onLoaded、読めなければ onMissing を呼ぶ
/// </summary>
public abstract class ILoadXmlUser : ILoadStreamUser
{
	public XmlDocument data;
	Action onLoaded;
	Action onMissing;

	public ILoadXmlUser setAction(Action loaded, Action missing)
	{
		onLoaded = loaded;
		onMissing = missing;
		return this;
	}

	public void Load(string name)
	{
		LoadPath(LoaderSetting_Method.getApiPath(name, getStreamType()));
	}

	/// <summary>
	/// 同じローダーで読み直すときは状態を戻してからキューに入れる
	/// </summary>
	protected void LoadPath(string p)
	{
		path = p;
		_isStarted = false;
		_isLoaded = false;
		error = null;
		LoadStreamAccessManager.AddInstance(this);
	}

	public override void Load()
	{
		Load<XmlDocument, LoadXmlsDefault>(path);
	}

	public override void setParams<T>(T val)
	{
		data = val as XmlDocument;
	}

	public override void OnLoad()
	{
		base.OnLoad();
		// Runs after the base handling. Either callback may be null, so a loader works without
		// setAction.
		if (onLoaded != null) { onLoaded(); }
	}

	public override void OnError(object message)
	{
		base.OnError(message);
		if (onMissing != null) { onMissing(); }
	}
}
