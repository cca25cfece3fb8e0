using UnityEngine;

/// <summary>
/// Dungeon record settings screen with no behaviour of its own beyond Lobby_Basic.
/// </summary>
public class Lobby_DungeonRecSetting : Lobby_Basic<Lobby_DungeonRecSetting>
{
}
