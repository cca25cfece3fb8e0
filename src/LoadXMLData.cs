/*
 * Keeps an XmlNodeList on a named scene object so static helpers can fetch it by that object's
 * name.
 */
using UnityEngine;
using System.Xml;

public class LoadXMLData : MonoBehaviour
{
	public System.Xml.XmlNodeList nodelist { get; set; }
	
	public static System.Xml.XmlNodeList findXMLNodeList (string name) // XML single mode
	{
		return GameObject.Find (name).GetComponent<LoadXMLData> ().nodelist;
	}

	public static System.Xml.XmlNode getItem (string name, string path, int index)
	{
		// Only the first node of the list is searched, and index picks from the nodes matching
		// path.
		return findXMLNodeList (name).Item (0).SelectNodes (path).Item (index);
	}
}
