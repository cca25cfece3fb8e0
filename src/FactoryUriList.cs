/*
 * Forwards a config name to LoaderAttatch.getConfigData and returns that XmlDocument.
 */
using UnityEngine;
using System.Xml;


public class FactoryUriList : Singleton<FactoryUriList> {
	public static XmlDocument get( string name ) {
		return LoaderAttatch.getConfigData( name );
	}
}
