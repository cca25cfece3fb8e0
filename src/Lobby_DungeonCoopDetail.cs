/// <summary>
/// Dungeon coop detail screen with nothing added to Lobby_Basic.
/// </summary>
public class Lobby_DungeonCoopDetail : Lobby_Basic<Lobby_DungeonCoopDetail>
{
}
