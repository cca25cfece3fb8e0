/// <summary>
/// Quest mode screen, which inherits everything from its base class.
/// </summary>
public class Lobby_QuestMode : Lobby_Basic<Lobby_QuestMode>
{
}
