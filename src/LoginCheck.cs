/// <summary>
/// ログインチェックのロケーション
/// </summary>
public class LoginCheck : LocationDefault<LoginCheck>
{
}
