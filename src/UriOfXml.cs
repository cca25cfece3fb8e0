/*
 * Xmlset pairs an XML path with a node name, and uris returns a new, empty dictionary on every
 * read.
 */
using UnityEngine;

using System.Collections.Generic;

public class Xmlset
{
	public string path;
	public string node;
}

public class UriOfXml {
	public static Dictionary<string,Xmlset> uris{ 
		get {
			return new Dictionary<string,Xmlset>() {
			};
		}
	}
}
