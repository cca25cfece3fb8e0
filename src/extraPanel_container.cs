/*
 * Holds the settings for an extra list panel: a source object, event and state types, panel and
 * item factories, and root objects. A generic subclass adds a collection getter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class extraPanel_container<Tdata> : extraPanel_container
{
	public Func<Dictionary<string, Tdata>> getCollection;
}

public class extraPanel_container
{
	public object from;
	public Type apevent;
	public Type state;
	public object loadtarget;
	public Func<GameObject> getPanelObject;
	public Func<GameObject> getItemObject;
	public GameObject list_root_object;
	public GameObject origin_item_object;

	public object loaditem = APEvent_Lobby_Dungeon.objectType.None;
	/// <summary>
	/// toReLoad defaults to always true. xml_node_string is loaditem's text, which is "None" by
	/// default.
	/// </summary>
	public Func<MonoBehaviour, bool> toReLoad = (last)=>true;
	public string xml_node_string { get { return loaditem.ToString (); } }
}
