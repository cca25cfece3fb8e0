/*
 * Turns each child element of a list node into a UriElement keyed by position (0, 1, 2 and so on),
 * copying every attribute by its name.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// リストノード(elements)の子要素を順番に UriElement にしたもの。キーは要素の順番
/// </summary>
public class UriElements
{
	public Dictionary<int, UriElement> values = new Dictionary<int, UriElement>();

	public UriElements(XmlElement list)
	{
		foreach (XmlNode n in list.ChildNodes) {
			XmlElement e = n as XmlElement;
			// Text and comment nodes are skipped and use up no key.
			if (e == null) { continue; }
			UriElement element = new UriElement();
			foreach (XmlAttribute a in e.Attributes) {
				MyRefretion.setValue(element, a.Name, a.Value);
			}
			if (e.SelectSingleNode("*") != null) {
				// Only elements with child elements of their own keep the node.
				element.childcontent = e;
			}
			values.Add(values.Count, element);
		}
	}
}
