/// <summary>
/// 画面を持たないロケーション。クエスト開始の通信(LLState_QuestCheck)の置き場所とメッセージ
/// </summary>
public class DummyLocation : LocationDefault<DummyLocation>
{
}
