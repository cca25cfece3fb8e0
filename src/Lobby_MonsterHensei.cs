/// <summary>
/// MonsterHensei screen, which inherits everything from Lobby_Basic.
/// </summary>
public class Lobby_MonsterHensei : Lobby_Basic<Lobby_MonsterHensei>
{ }
