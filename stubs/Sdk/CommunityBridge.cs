// Stand-in for the Lobi SDK bridge (community and recorded-play screens): no screen is shown; each
// screen asked for is logged and kept in `opened`. Not the SDK itself.
using System.Collections.Generic;
using UnityEngine;

public static class CommunityBridge
{
	public static readonly List<string> opened = new List<string>();

	public static void officialCommunityHandler() { Open("officialCommunity"); }
	public static void recListHandler() { Open("recList"); }

	static void Open(string screen) { opened.Add(screen); Debug.Log("CommunityBridge: " + screen); }
}
