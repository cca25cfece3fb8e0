/// <summary>
/// Home lobby screen, which inherits all behaviour from Lobby_Basic.
/// </summary>
public class Lobby_Home : Lobby_Basic<Lobby_Home>
{
}
