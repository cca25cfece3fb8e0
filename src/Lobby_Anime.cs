/// <summary>
/// Anime lobby screen that adds nothing to Lobby_Basic.
/// </summary>
public class Lobby_Anime : Lobby_Basic<Lobby_Anime>
{
}
