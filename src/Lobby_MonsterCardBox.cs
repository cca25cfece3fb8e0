/// <summary>
/// Monster card box screen with no members of its own.
/// </summary>
public class Lobby_MonsterCardBox : Lobby_Basic<Lobby_MonsterCardBox> { } 
