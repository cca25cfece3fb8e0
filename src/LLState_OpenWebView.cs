/*
 * Web view state that raises a loading indicator, keyed by its ToString, at construction. The
 * indicator is lowered when the view reports loaded, when no view exists, or on Close. The static
 * isOpenWindow stays true from construction until Close.
 */
using UnityEngine;

public class LLState_OpenWebView : LLState_Base<OpenWebView>
{
	System.Action m_callback;
	
	public string Url;
	
	public static bool isOpenWindow;
	public LLState_OpenWebView (string url, System.Action action = null) : base()
	{
		isOpenWindow = true;
		LoadBase.isLoading (true, ToString ());
		if (action != null) {
			m_callback = action;
		}
		Url = url;
	}
	#region IExecuteState overrides

	public override void Close () {
		isOpenWindow = false;
		LoadBase.isLoading (false, ToString ());
		base.Close ();
	}
	public override void Execute () {

		callback += new System.Action(()=> {
			OpenWebView webView = LocationEntityBase<OpenWebView>.getInstance();
			if(webView != null) {
				webView.Url = Url;
				webView.OnLoaded = new System.Action(()=>{	// webview ロード完了時の
								LoadBase.isLoading (false, ToString ());
							});
			} else {
				LoadBase.isLoading (false, ToString ());
			}
		});
		base.Execute ();
	}


	public override void callNonActive () {
		base.callNonActive ();
		if (m_callback != null) {
			m_callback ();
		}
		LocationEntityBase<BackGroundFrame>.RemoveLocation(this);
	}

	public override void OnBackButton () {
		// The back button queues deactivation instead of running it at once. Deactivation runs the
		// constructor's action and removes this state from the background frame.
		QueboxCollection.Que.Add(new QueEntity_Default(()=>{
			callNonActive();
		}));
	}
	#endregion
}
