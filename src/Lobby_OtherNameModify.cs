/// <summary>
/// ユーザー名変更のロビー
/// </summary>
public class Lobby_OtherNameModify : Lobby_Basic<Lobby_OtherNameModify>
{
}
