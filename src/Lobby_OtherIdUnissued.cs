/// <summary>
/// OtherIdUnissued screen with no behaviour of its own.
/// </summary>
public class Lobby_OtherIdUnissued : Lobby_Basic<Lobby_OtherIdUnissued>
{ }
