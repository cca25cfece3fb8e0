/// <summary>
/// OtherNews screen that adds nothing to Lobby_Basic.
/// </summary>
public class Lobby_OtherNews : Lobby_Basic<Lobby_OtherNews>
{ }
