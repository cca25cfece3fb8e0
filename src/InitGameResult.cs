/// <summary>
/// ゲーム開始 (InitGame) の結果。読み込みが終わったことだけを見る
/// </summary>
public class InitGameResult
{
}
