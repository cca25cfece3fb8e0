/// <summary>
/// Friend notice screen, which only fixes Lobby_Basic's type argument.
/// </summary>
public class Lobby_FriendNotice : Lobby_Basic<Lobby_FriendNotice>
{
}
