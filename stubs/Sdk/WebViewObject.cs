// Stand-in for the unity-webview plugin's WebViewObject. No page is shown: it records the URL it was
// asked to load and its visibility, and keeps the callback that pages would call. Not the plugin itself.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public string url;
	public bool visibility;
	public Action<string> callback;

	public void Init(Action<string> cb) { callback = cb; }
	public void LoadURL(string url) { this.url = url; Debug.Log("WebViewObject.LoadURL " + url); }
	public void SetMargins(int left, int top, int right, int bottom) { }
	public void SetVisibility(bool v) { visibility = v; }
	public void EvaluateJS(string js) { Debug.Log("WebViewObject.EvaluateJS " + js); }
	/// <summary>Loading is done at once here.</summary>
	public int Progress(string url) { return 100; }
}
