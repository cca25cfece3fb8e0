/*
 * Hosts a WebViewObject on the same GameObject, placed by the pixel margins held in Size. View and
 * ViewSelectScreen take a telegram, work out the margins and URL, create the web view and show it.
 * ViewSelectScreen also turns messages from the page into game actions. Visibility is the enable
 * flag combined with no active dialog: ChangeEnable applies it, and Update checks it again every
 * frame. Destroying this component also destroys the web view.
 */
using System;
using UnityEngine;

public class UIUtil_WebView : MonoBehaviour
{
	public string    url;
	public Vector4   Size;
	public System.Action<string> Callback = msg => { };

	public WebViewObject hundle;

	private bool _isenable = false;
	private bool _isvisible = false;

	public bool IsVisible { get { return _isvisible && hundle != null; } }

	/// <summary>
	/// Only ViewSelectScreen sets this; after that, Update calls Progress with the current url
	/// every frame.
	/// </summary>
	private bool loading = false;

	private void View(LPDSendMessageTelegram args)
	{
		// Parameter is split at '@': the first part becomes the margins and the second the base
		// URL, so input without an '@' throws IndexOutOfRangeException.
		string[] createArgs = args.Parameter.Split('@');

		Size = MyRefretion.convertVector4(createArgs[0].Trim());
		// Appending the current time makes the URL differ on each call.
		url  = createArgs[1].Trim() + "?time=" + System.DateTime.Now.ToString();

		hundle = base.gameObject.AddComponent<WebViewObject>();
		hundle.Init(Callback);

		hundle.LoadURL(url);
		hundle.SetMargins((int)Size.x, (int)Size.y, (int)Size.z, (int)Size.w);
		ChangeEnable(true);
	}

	private void ViewSelectScreen(LPDSendMessageTelegram args)
	{
		url = GetURL(args.Parameter);
		UIWidget widget = base.gameObject.GetComponent<UIWidget>();

		// Without a UIWidget, Size keeps its earlier margins.
		if (widget != null)
		{
			Camera camera = NGUITools.FindCameraForLayer(base.gameObject.layer);

			Vector3[] pos = widget.worldCorners;
			Vector3[] screenPos = new Vector3[4];

			for (int i = 0; i < pos.Length; ++i)
			{
				screenPos[i] = camera.WorldToScreenPoint(pos[i]);
			}

			// NGUI worldCorners run bottom-left, top-left, top-right, bottom-right, and screen
			// space starts at the bottom-left, so corner 0 gives the left and bottom gaps and
			// corner 2 the right and top gaps. On a 1080x1920 screen, corners (100,200) and
			// (980,1700) give Size (100,200,100,220).
			Size.x = Mathf.Abs(screenPos[0].x);
			Size.y = Mathf.Abs(screenPos[0].y);
			Size.z = Mathf.Abs(Screen.width - screenPos[2].x);
			Size.w = Mathf.Abs(Screen.height - screenPos[2].y);
		}

		hundle = base.gameObject.AddComponent<WebViewObject>();

		hundle.Init(msg =>
		{
			// Messages are comma-separated with the command first. For example,
			// "ChangeStateGacha,S,3" sets group 3 and then changes to state S; int.Parse throws if
			// the third field is not a number.
			string[] targetPageInfomation = msg.Split(',');
			if (targetPageInfomation[0] == "OpenURL")
			{
				Application.OpenURL(targetPageInfomation[1]);
			}
			else if (targetPageInfomation[0] == "ChangeState")
			{
				APEvent_Lobby_Home.ChangeState(targetPageInfomation[1]);
			}
			else if (targetPageInfomation[0] == "ChangeStateGacha")
			{
				int groupId = int.Parse(targetPageInfomation[2]);
				APEvent_Lobby_Gasha.SetGroupId(groupId);
				APEvent_Lobby_Home.ChangeState(targetPageInfomation[1]);
			}
			else if (targetPageInfomation[0] == "LobiCommunity")
			{
				CommunityBridge.officialCommunityHandler();
			}
			else if (targetPageInfomation[0] == "LobiRecList")
			{
				BattleRec.RecList();
			}
			else if (targetPageInfomation[0] == "SecretLobiCamera")
			{
				BattleRec.viewCameraMode = true;
			}
			
			// This runs after every message, recognised or not.
			if (LocationEntityBase<LoginNotice>.getInstance() != null)
				LocationEntityBase<LoginNotice>.getInstance().state.callNonActive();
			
			if (LocationEntityBase<OpenWebView>.getInstance() != null)
				LocationEntityBase<OpenWebView>.getInstance().state.callNonActive();

			
		});
		hundle.LoadURL(url);
		loading = true;
		hundle.SetMargins((int)Size.x, (int)Size.y, (int)Size.z, (int)Size.w);
		ChangeEnable(true);
	}

	public void ChangeEnable(bool enabled)
	{
		_isenable = enabled;

		if (hundle != null)
		{
			// When hundle is null, only the flag is stored.
			_isvisible = _isenable && !DialogController.IsActiveDialog;
			hundle.SetVisibility(_isvisible);
		}
	}

	void Disable()
	{
		ChangeEnable(false);
	}

	private void Update()
	{
		// 表示フラグと不整合ならsetVisibilityして整合させる
		if (_isenable && hundle != null && _isvisible == DialogController.IsActiveDialog)
		{
			// The condition is a mismatch: if a dialog opens while _isvisible is true, or closes
			// while it is false, the two values are equal, so visibility is worked out again.
			ChangeEnable(_isenable);
		}

		if (loading)
			hundle.Progress (url);
	}

	//オブジェクト破棄時に実行
	private void OnDestroy()
	{
		// Unity's bool conversion is false for both null and destroyed objects.
		if ((bool)hundle)
		{
			Destroy(hundle);
		}
	}

	//無効化時
	private void OnDisable()
	{
		ChangeEnable(false);
	}


	//=========================
	//public Func

	public void SetViewSize(Transform baseTransform, Transform screenTransform)
	{
		if (baseTransform && screenTransform)
		{
			Bounds boundBase = NGUIMath.CalculateAbsoluteWidgetBounds(baseTransform);
			Bounds boundScreen = NGUIMath.CalculateAbsoluteWidgetBounds(screenTransform);

			SetViewSize(boundBase, boundScreen);
		}
	}

	public void SetViewSize(Bounds baseBounds, Bounds screenBounds)
	{
		// Gaps between the two bounds are in world units and are scaled to pixels by their share
		// of the screen widget's size. For example, Left 0.5 on a screen widget 2 units wide with
		// Screen.width 1080 gives Size.x 270, and the cast truncates any fraction.
		float Left	= Mathf.Abs(screenBounds.min.x - baseBounds.min.x);
		float Top	= Mathf.Abs(screenBounds.max.y - baseBounds.max.y);
		float Right = Mathf.Abs(screenBounds.max.x - baseBounds.max.x);
		float Bottom = Mathf.Abs(screenBounds.min.y - baseBounds.min.y);

		Vector3 screenSize = screenBounds.size;
		float scaleX = Screen.width;
		float scaleY = Screen.height;

		Size.x = (int)(scaleX * (Left / screenSize.x));
		Size.y = (int)(scaleY * (Top / screenSize.y));
		Size.z = (int)(scaleX * (Right / screenSize.x));
		Size.w = (int)(scaleY * (Bottom / screenSize.y));
	}

	public void LoadURL(string url)
	{
		// Any existing WebViewObject is removed first, but Destroy only takes effect at the end of
		// the frame.
		hundle = base.gameObject.GetComponent<WebViewObject>();
		if (hundle != null)
		{
			Destroy(hundle);
		}

		hundle = base.gameObject.AddComponent<WebViewObject>();
		hundle.Init(Callback);

		hundle.SetMargins((int)Size.x, (int)Size.y, (int)Size.z, (int)Size.w);
		hundle.LoadURL(url);
		ChangeEnable(true);
	}


	//=========================
	//static Func

	public static UIUtil_WebView CreateWebView(GameObject gobj, Transform baseTransform, Transform screenTransform)
	{
		UIUtil_WebView instance = gobj.AddComponent<UIUtil_WebView>();
		instance.SetViewSize(baseTransform, screenTransform);

		return instance;
	}

	public static string GetURL(string urlID)
	{
		// "a,b,c" gives b, then "&gameId=" and the user id, then a. "a,b" gives b followed by a.
		// With no comma, the result is the server base URL without a trailing slash, then "/",
		// urlID and ".html".
		string[] idArray = urlID.Split(',');
		
		string targetUrl = string.Empty;
		
		//パラメータに必要な情報が付いていたらparamを付ける
		if (idArray.Length > 2)
		{
			targetUrl = string.Format("{0}{1}{2}", idArray[1],
			                          "&gameId=" + Account.Param.gameuser_id,
			                          idArray[0]);
		}
		//なければ通常のURL
		else if(idArray.Length > 1)
		{
			targetUrl = string.Format("{0}{1}", idArray[1],
			                          idArray[0]);
		}
		//見つからないときはサーバのURL
		else
		{
			targetUrl = string.Format("{0}/{1}.html",
			                          LoaderSetting_Method.urltarget_instance.Data.TrimEnd('/')
			                          , urlID);
		}

		Debug.Log("GetURL: {0}" ,targetUrl);
		return targetUrl;
	}
};
