/*
 * Coop lobby screen. It makes new state on each post-action and, when enabled, resets its panels
 * and shows the registered Main object again.
 */
using UnityEngine;

public class Lobby_Coop : Lobby_Basic<Lobby_Coop>
{
	public LobbyCoopCurrent currentData;

	public Lobby_Coop()
	{
	}

	public override void AutoComponentPostAction()
	{
		this.currentData = new LobbyCoopCurrent();
		base.AutoComponentPostAction();
	}

	private void OnEnable()
	{
		APEvent_Lobby_Coop.panelReset();
		// Skips reactivation if the map is null, has no Main entry, or holds a destroyed object.
		if (APEvent_Lobby_Coop.listMainObject != null)
		{
			if (APEvent_Lobby_Coop.listMainObject.ContainsKey(APEvent_Lobby_Coop.objectMainType.Main))
			{
				GameObject main = APEvent_Lobby_Coop.listMainObject[APEvent_Lobby_Coop.objectMainType.Main];
				if (main != null)
				{
					main.SetActive(true);
				}
			}
		}
	}
}
