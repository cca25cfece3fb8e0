/// <summary>
/// クエスト中のUI（バトルUI・チャット）とそのメッセージ。LLState_Quest が Quest と一緒に開く
/// </summary>
public class QuestMainMenu : LocationDefault<QuestMainMenu>
{
}
