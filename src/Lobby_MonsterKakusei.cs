 
/// <summary>
/// MonsterKakusei screen that adds nothing to its base class.
/// </summary>
public class Lobby_MonsterKakusei : Lobby_Basic<Lobby_MonsterKakusei> { } 
