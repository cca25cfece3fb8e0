/// <summary>
/// MonsterRaidHensei screen, which inherits everything from Lobby_Basic.
/// </summary>
public class Lobby_MonsterRaidHensei : Lobby_Basic<Lobby_MonsterRaidHensei>
{ }
