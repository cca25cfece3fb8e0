using System;
using System.Xml;
using UnityEngine;

/// <summary>
/// 通信の結果を XmlDocument にする
/// </summary>
public class LoadXmlsDefault : ILoadStreamingAssets
{
	protected override void ExecuteAction<T>(Action<T> callback, WWW www)
	{
		ExecuteAction<T>(callback, www.text);
	}

	protected override void ExecuteAction<T>(Action<T> callback, string str)
	{
		XmlDocument doc = new XmlDocument();
		// With a null resolver, external DTDs and entities are not fetched during parsing.
		doc.XmlResolver = null;
		doc.LoadXml(str);
		callback(doc as T);
	}
}
