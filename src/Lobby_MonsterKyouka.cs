 
/// <summary>
/// MonsterKyouka screen with no behaviour beyond Lobby_Basic.
/// </summary>
public class Lobby_MonsterKyouka : Lobby_Basic<Lobby_MonsterKyouka> { } 
