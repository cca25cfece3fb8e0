/*
 * Message table backed by an XML config loader. The constructor registers the loader for the
 * category's path and starts loading, and get reads text by XPath once loading is done.
 */
using System.Xml;
using UnityEngine;

public class Message_ja : ILanguage
{
	LoadXmls_Messages instance{get; set;}
	public Message_ja(string c)
	{
		category = c;
		filename = LoaderSetting_Method.getApiPath(c, LoadXmls_Messages.mytype);
		instance = LoaderAttatch.setConfig<LoadXmls_Messages>(filename) as LoadXmls_Messages;
		instance.Load(c);
	}
	public override bool isLoaded(){
		return instance.isLoaded();
	}
	public override string get (string index)
	{
		try {
			if(instance.isLoaded())
			{
				XmlNodeList nodelist = instance.data.SelectNodes(LoadUri.getSelectNodeString(index));
				// Only the first matching node is read; with no match, Item(0) is null and the
				// catch below returns an empty string.
				return nodelist.Item(0).InnerText;
			}else{
				Debug.LogWarning("is not Loaded!   ...{0}, {1}, {2}, {3}, {4}", isLoaded(), instance, category, index, LoadUri.getSelectNodeString(index));
				return string.Empty;
			}
		} catch (System.Exception e) {
			Debug.LogWarning("Exception!   *******\n..{0}, {1}, {2}, {3}, {4}, {5}", isLoaded(), instance, category, index, LoadUri.getSelectNodeString(index), e);
			return string.Empty;
		}
	}
	public override void Destroy ()
	{
		GameObject.Destroy(instance.gameObject);
	}
}
