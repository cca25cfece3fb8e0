/// <summary>
/// OtherAdvSelect screen, relying entirely on Lobby_Basic.
/// </summary>
public class Lobby_OtherAdvSelect : Lobby_Basic<Lobby_OtherAdvSelect>
{
}
