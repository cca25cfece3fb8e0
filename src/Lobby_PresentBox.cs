/// <summary>
/// Present box screen with no behaviour beyond Lobby_Basic.
/// </summary>
public class Lobby_PresentBox : Lobby_Basic<Lobby_PresentBox>
{
}
