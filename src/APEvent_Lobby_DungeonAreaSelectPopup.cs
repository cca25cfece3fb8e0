using UnityEngine;

/// <summary>
/// エリア選択ポップアップ
/// </summary>
public class APEvent_Lobby_DungeonAreaSelectPopup : APEvent_Lobby_ChildBase
{
	public enum objectType
	{
		None,
	}
}
