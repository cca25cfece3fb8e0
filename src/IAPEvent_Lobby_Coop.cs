/*
 * Makes sure its GameObject carries an APEvent_Lobby_Coop component on Awake, adding one only if
 * absent.
 */
using UnityEngine;

public class IAPEvent_Lobby_Coop : AttachPrefabEvent_Base
{
	public ISetting currentdata;

	void Awake()
	{
		if(this.gameObject.GetComponent<APEvent_Lobby_Coop>() == null)
		{
			this.gameObject.AddComponent<APEvent_Lobby_Coop>();	
		}
	}
}
