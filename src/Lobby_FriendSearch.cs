/// <summary>
/// Friend search screen, relying entirely on Lobby_Basic's behaviour.
/// </summary>
public class Lobby_FriendSearch : Lobby_Basic<Lobby_FriendSearch>
{
}
