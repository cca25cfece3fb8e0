/// <summary>
/// 協力クエストの部屋の画面 (Lobby_CoopCheckStart の部品の種類)。部屋の処理は CheckStartMenu
/// </summary>
public class APEvent_Lobby_CoopCheckStart : APEvent_Lobby_ChildBase
{
	public enum objectType
	{
		None,
	}
}
