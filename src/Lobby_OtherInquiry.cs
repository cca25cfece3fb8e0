/// <summary>
/// お問い合わせ画面一覧
/// </summary>
public class Lobby_OtherInquiry : Lobby_Basic<Lobby_OtherInquiry>
{
}
