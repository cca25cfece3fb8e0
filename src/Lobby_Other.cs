/// <summary>
/// Other-menu lobby screen, which only fixes its base class's type argument.
/// </summary>
public class Lobby_Other : Lobby_Basic<Lobby_Other>
{
}
