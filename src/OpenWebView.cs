using UnityEngine;

/// <summary>
/// ゲーム内のウェブページ。読み込み終わったら Url を UIUtil_WebView で開き (枠は base と screen)、
/// 閉じるボタンでステートを閉じる。Url がページの名前だけならサーバーのページ (UIUtil_WebView.GetURL)
/// </summary>
public class OpenWebView : LocationDefault<OpenWebView>
{
	public string Url;

	public override void AutoComponentPostAction()
	{
		OnLoaded += () => {
			UIUtil_WebView.CreateWebView(gameObject, transform.Find("OpenWebView/base"), transform.Find("OpenWebView/screen")).LoadURL(Url.Contains("://") ? Url : UIUtil_WebView.GetURL(Url));
			UIEventListener.Get(transform.Find("OpenWebView/btn_close").gameObject).onClick = go => state.callNonActive();
		};
		base.AutoComponentPostAction();
	}
}
