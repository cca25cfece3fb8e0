/// <summary>
/// OtherOtherMenu screen with no members beyond its base class.
/// </summary>
public class Lobby_OtherOtherMenu : Lobby_Basic<Lobby_OtherOtherMenu>
{
}
