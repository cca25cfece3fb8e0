/*
 * On Awake, adds an APEvent_Lobby_Dungeon component to this object only when one is absent.
 */
using UnityEngine;

public class IAPEvent_Lobby_Dungeon : AttachPrefabEvent_Base {
	public ISetting currentdata;
	private void Awake() {
		if ( this.gameObject.GetComponent<APEvent_Lobby_Dungeon>() == null ) {
			this.gameObject.AddComponent<APEvent_Lobby_Dungeon>();
		}
	}

}
