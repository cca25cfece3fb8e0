/// <summary>
/// OtherIdResult screen, which inherits everything from Lobby_Basic.
/// </summary>
public class Lobby_OtherIdResult : Lobby_Basic<Lobby_OtherIdResult>
{ }
