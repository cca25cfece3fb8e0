// Stand-in for the device's local notifications (the game's LocalPush goes to the OS through a native
// plugin). This player has no notifications, so cancelling only logs.
using UnityEngine;

public class LocalPush
{
	public static void CancelLocalNotification()
	{
		Debug.Log("LocalPush: cancel all local notifications");
	}
}
