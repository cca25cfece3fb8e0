/*
 * Dungeon lobby screen that keeps its state in a LobbyDungeonCurrent made when the component is
 * constructed. Each time it is enabled, it resets the dungeon panels and shows the map anchor,
 * change part and map background objects again.
 */
using UnityEngine;

public class Lobby_Dungeon : Lobby_Basic<Lobby_Dungeon>
{
	/// <summary>
	/// Made at construction; the AutoComponentPostAction shown here does not replace it.
	/// </summary>
	public LobbyDungeonCurrent currentData = new LobbyDungeonCurrent();

	public Lobby_Dungeon()
	{
	}

	public override void AutoComponentPostAction()
	{
		base.AutoComponentPostAction();
	}

	private void OnEnable()
	{
		APEvent_Lobby_Dungeon.panelReset();
		// A null map ends the method right after the panel reset. Each of the three objects is
		// shown only if it is registered and not destroyed.
		if (APEvent_Lobby_Dungeon.listMainObject == null)
		{
			return;
		}
		if (APEvent_Lobby_Dungeon.listMainObject.ContainsKey(APEvent_Lobby_Dungeon.objectMainType.MapAnchor))
		{
			GameObject mapAnchor = APEvent_Lobby_Dungeon.listMainObject[APEvent_Lobby_Dungeon.objectMainType.MapAnchor];
			if (mapAnchor != null)
			{
				mapAnchor.SetActive(true);
			}
		}
		if (APEvent_Lobby_Dungeon.listMainObject.ContainsKey(APEvent_Lobby_Dungeon.objectMainType.ChangePart))
		{
			GameObject changePart = APEvent_Lobby_Dungeon.listMainObject[APEvent_Lobby_Dungeon.objectMainType.ChangePart];
			if (changePart != null)
			{
				changePart.SetActive(true);
			}
		}
		if (APEvent_Lobby_Dungeon.listMainObject.ContainsKey(APEvent_Lobby_Dungeon.objectMainType.Map_BG))
		{
			GameObject mapBG = APEvent_Lobby_Dungeon.listMainObject[APEvent_Lobby_Dungeon.objectMainType.Map_BG];
			if (mapBG != null)
			{
				mapBG.SetActive(true);
			}
		}
	}
}
