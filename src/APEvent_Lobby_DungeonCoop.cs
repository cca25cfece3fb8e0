/// <summary>
/// 協力クエストのダンジョンの画面 (Lobby_DungeonCoop の部品の種類)
/// </summary>
public class APEvent_Lobby_DungeonCoop : APEvent_Lobby_ChildBase
{
	public enum objectType
	{
		None,
	}
}
