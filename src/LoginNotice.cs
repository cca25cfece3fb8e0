/// <summary>
/// ログイン時のお知らせ。ページは画面の設定 (UIUtil_WebView.ViewSelectScreen) で開き、閉じるボタンでステートを閉じる
/// </summary>
public class LoginNotice : LocationDefault<LoginNotice>
{
	public override void AutoComponentPostAction()
	{
		// The close button is hooked up inside OnLoaded, after loading finishes; clicking it calls
		// callNonActive on the state.
		OnLoaded += () => {
			UIEventListener.Get(transform.Find("LoginNotice/btn_close").gameObject).onClick = go => state.callNonActive();
		};
		base.AutoComponentPostAction();
	}
}
