/*
 * Reads the root elements node from the settings registered for the loader's root. It gives the
 * loader a UriElements, or null when the document has no root or no such node.
 */
using System.Xml;

/// <summary>
/// LoadScenes にロケーション設定の elements を読ませる(要素の name が追加で読むシーン名)
/// </summary>
public static class UriScenes
{
	public static void loadSetting(LoadScenes loader)
	{
		XmlDocument doc = FactoryUriList.get(LoadUri.getUriParent(loader.transform));
		XmlElement list = (doc.DocumentElement != null) ? doc.DocumentElement.SelectSingleNode(UriOfBase.key.elements.ToString()) as XmlElement : null;
		loader.elements = (list != null) ? new UriElements(list) : null;
	}
}
