/// <summary>
/// Gasha lobby screen that adds nothing to Lobby_Basic.
/// </summary>
public class Lobby_Gasha : Lobby_Basic<Lobby_Gasha>
{
}
