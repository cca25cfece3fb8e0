/// <summary>
/// Gacha result screen with no members of its own.
/// </summary>
public class Lobby_GachaResult : Lobby_Basic<Lobby_GachaResult> { }
