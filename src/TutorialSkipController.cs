/// <summary>
/// [デバッグ] 新しいアカウントのチュートリアルを飛ばす (キャラを選んだらチュートリアル終了にしてログインチェックへ)
/// </summary>
public class TutorialSkipController
{
	public static bool IsSkip;
}
