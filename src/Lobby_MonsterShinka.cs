/// <summary>
/// MonsterShinka screen with no members of its own.
/// </summary>
public class Lobby_MonsterShinka : Lobby_Basic<Lobby_MonsterShinka> { } 
