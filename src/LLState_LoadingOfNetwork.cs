/// <summary>
/// 通信待ちの画面を重ねるステート。ロビーの戻るキーはこの画面には渡さない
/// </summary>
public class LLState_LoadingOfNetwork : LLState_Base<LoadingOfNetwork>
{
}
