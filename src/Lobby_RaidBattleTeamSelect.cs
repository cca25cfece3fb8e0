/// <summary>
/// 大乱闘のチーム選択画面（メッセージに LoadJsons_RaidQuestStart のエラー文言を持つ）
/// </summary>
public class Lobby_RaidBattleTeamSelect : Lobby_Basic<Lobby_RaidBattleTeamSelect>
{
}
