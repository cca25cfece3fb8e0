/*
 * When clicked, runs the configured JavaScript string in the assigned web view, and does nothing
 * if none is assigned.
 */
using UnityEngine;

public class UIUtil_WebView_JSButton : MonoBehaviour
{
	[SerializeField]
	protected WebViewObject webViewObject;	// 対象となるWebView
	
	[SerializeField]	// JS文字列（URLe）
	protected string js;


	// クリック時
    void OnClick()
	{
		if (webViewObject != null)
		{
			webViewObject.EvaluateJS(js);
		}
	}
};
