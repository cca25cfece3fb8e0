/*
 * Gives a LoadPrefabs its list of elements from the settings XML. loadSetting uses the loader's
 * childnode, or else the root's elements node. It copies basedirectory, decorator and assetbundle
 * from the parent loader, then lets attributes on an elements node override them.
 * setChildnodeFromIndex sets the childnode that a later loadSetting reads.
 */
using UnityEngine;
using System.Xml;

/// <summary>
/// LoadPrefabs に設定 XML のリストを読ませる。
/// 設定はロケーション名(ルートの GameObject 名)で LoaderAttatch に登録されたもの、custom_configure があればそちら。
/// </summary>
public static class UriPrefabs
{
	static XmlDocument configure(LoadPrefabs loader)
	{
		// custom_configure wins; otherwise the document registered under the root's name is used.
		return loader.custom_configure ?? FactoryUriList.get(LoadUri.getUriParent(loader.transform));
	}

	/// <summary>
	/// childnode(無ければルートの elements)から要素を作る。basedir / decorat / assetbundle は親のローダーから引き継ぎ、elements ノードの属性で上書きする
	/// </summary>
	public static void loadSetting(LoadPrefabs loader, LoadPrefabs parent)
	{
		XmlElement list = loader.childnode;
		if (list == null) {
			XmlDocument doc = configure(loader);
			list = (doc.DocumentElement != null) ? doc.DocumentElement.SelectSingleNode(UriOfBase.key.elements.ToString()) as XmlElement : null;
		}
		// Values are inherited before the null check, so a loader with no list still keeps its
		// parent's values.
		if (parent != null) {
			loader.basedirectory = parent.basedirectory;
			loader.decorator = parent.decorator;
			loader.assetbundle = parent.assetbundle;
		}
		if (list == null) {
			loader.elements = null;
			return;
		}
		// A node picked by id that is not named elements keeps the inherited values, and its
		// attributes are not read.
		if (list.Name == UriOfBase.key.elements.ToString()) {
			loader.basedirectory = attribute(list, UriOfBase.key.basedir.ToString()) ?? loader.basedirectory;
			loader.decorator = attribute(list, UriOfBase.key.decorat.ToString()) ?? loader.decorator;
			loader.assetbundle = attribute(list, "assetbundle") ?? loader.assetbundle;
		}
		loader.elements = new UriElements(list);
	}

	/// <summary>
	/// id の一致するノードをリストにする
	/// </summary>
	public static void setChildnodeFromIndex(LoadPrefabs loader, string index)
	{
		loader.childnode = configure(loader).SelectSingleNode(LoadUri.getSelectNodeString(index)) as XmlElement;
	}

	static string attribute(XmlElement e, string name)
	{
		// A missing attribute gives null, so ?? keeps the inherited value; an attribute that is
		// present but empty still overrides it.
		return e.HasAttribute(name) ? e.GetAttribute(name) : null;
	}
}
