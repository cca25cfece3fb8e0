/// <summary>
/// Friend list screen with nothing added to its base class.
/// </summary>
public class Lobby_FriendList : Lobby_Basic<Lobby_FriendList>
{
}
