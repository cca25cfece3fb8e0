/// <summary>
/// Friend invite screen, which inherits everything from Lobby_Basic.
/// </summary>
public class Lobby_FriendInvite : Lobby_Basic<Lobby_FriendInvite>
{
}
