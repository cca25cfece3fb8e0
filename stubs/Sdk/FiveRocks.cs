// Stand-in for the 5Rocks analytics SDK for Unity (FiveRocksUnity.FiveRocks): each call is logged
// and answered "sent". Not the SDK itself.
using UnityEngine;

namespace FiveRocksUnity
{
	public static class FiveRocks
	{
		public static void SetUserId(string userId) { Sent("SetUserId", userId); }
		public static void SetUserLevel(int level) { Sent("SetUserLevel", level); }
		public static void SetUserFriendCount(int count) { Sent("SetUserFriendCount", count); }
		public static void SetAppDataVersion(string version) { Sent("SetAppDataVersion", version); }
		public static void SetUserCohortVariable(int index, string value) { Sent("SetUserCohortVariable", index, value); }
		public static void TrackPurchase(string productId, string currencyCode, double price) { Sent("TrackPurchase", productId, currencyCode, price); }
		public static void TrackEvent(string category, string name, long value) { Sent("TrackEvent", category, name, value); }
		public static void TrackEvent(string category, string name, string parameter1, string parameter2, long value)
		{
			Sent("TrackEvent", category, name, parameter1, parameter2, value);
		}

		/// <summary>
		/// Only a log line is written; unlike the SDK, nothing reaches the 5Rocks service.
		/// </summary>
		static void Sent(string call, params object[] args)
		{
			Debug.Log("FiveRocks." + call + "(" + string.Join(", ", args) + "): sent");
		}
	}
}
