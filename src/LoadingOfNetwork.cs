/// <summary>
/// 通信待ちの画面
/// </summary>
public class LoadingOfNetwork : LocationDefault<LoadingOfNetwork>
{
}
