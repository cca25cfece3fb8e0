/// <summary>
/// 大乱闘 (レイド) のトップ画面
/// </summary>
public class Lobby_RaidBattle : Lobby_Basic<Lobby_RaidBattle>
{
}
