/// <summary>
/// OtherIdIssued screen with nothing added to its base class.
/// </summary>
public class Lobby_OtherIdIssued : Lobby_Basic<Lobby_OtherIdIssued>
{ }
