/// <summary>
/// MonsterZukan screen that adds nothing to Lobby_Basic.
/// </summary>
public class Lobby_MonsterZukan : Lobby_Basic<Lobby_MonsterZukan> { } 
