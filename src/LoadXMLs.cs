/*
 * Creates one child object per configured XML entry, each holding the nodes selected from a
 * Resources text asset. The child is named after the entry's key, so LoadXMLData can later find
 * its nodes by that name.
 */
using UnityEngine;
using System.Xml;

public class LoadXMLs : LoadBase
{

	protected override void LoaderStart ()
	{
		foreach (System.Collections.Generic.KeyValuePair<string, Xmlset> item in UriOfXml.uris) {
			
			Xmlset dt = item.Value;
			
			GameObject xml = new GameObject ();
			LoadXMLData script = xml.AddComponent<LoadXMLData> ();
			script.nodelist = access (dt.path, dt.node);
			
			xml.name = item.Key;
			xml.transform.parent = gameObject.transform;
		}
	}
	
	public static XmlNodeList access (string path, string node)
	{
		return access (path).SelectNodes (node);
	}

	public static XmlDocument access (string path)
	{
		// Everything from the first dot on is dropped, so "data/items.xml" loads the Resources
		// path "data/items".
		string filename = path.Split (new char[]{ '.' })[0];
		TextAsset textasset = Resources.Load (filename) as TextAsset;
		XmlDocument xmldoc = new XmlDocument ();
		// With no resolver, external DTDs and entities are not fetched while parsing.
		xmldoc.XmlResolver = null;
		// A missing asset leaves an empty document, so node selection returns an empty list.
		if (textasset != null) {
			xmldoc.LoadXml (textasset.text.ToString ());
		}
		return xmldoc;
	}
}
