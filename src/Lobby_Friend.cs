/// <summary>
/// Friend lobby screen with no behaviour beyond Lobby_Basic.
/// </summary>
public class Lobby_Friend : Lobby_Basic<Lobby_Friend>
{
}
