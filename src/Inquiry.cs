/// <summary>
/// お問い合わせ。ページは画面の設定 (UIUtil_WebView.ViewSelectScreen) で開き、閉じるボタンでステートを外す
/// </summary>
public class Inquiry : LocationDefault<Inquiry>
{
	public override void AutoComponentPostAction()
	{
		OnLoaded += () => {
			// This is wired in OnLoaded, after the screen exists. Clicking close removes this
			// location's state from BackGroundFrame.
			UIEventListener.Get(transform.Find("Inquiry/btn_close").gameObject).onClick = go => LocationEntityBase<BackGroundFrame>.RemoveLocation(state);
		};
		base.AutoComponentPostAction();
	}
}
