/*
 * Wraps the Facebook SDK behind static calls for app start-up, posting a share that carries an
 * invite code, sending app requests, and opening a like page. Share and invite first store the
 * requested action and message in static fields. They then either call the SDK at once when logged
 * in, or start a login and let LoginCallback resume whichever action is stored. All requests share
 * the single action and message fields, so a newer request replaces an older one that is still
 * waiting for login. initFacebook starts SDK initialisation, and its callback reports app
 * activation.
 */
using UnityEngine;
using Facebook;



public class FacebookManager : MonoBehaviour
{
	//アクションの種類
	public enum actionType
	{
		Init,
		Share,
		Invite,
		Like
	};
	//アクションの種類
	private static actionType action;
	//シェア・招待のメッセージ
	private static string shareMessage;
	
	//初期化
	public static void initFacebook()
	{
		// Setting Init means a login result arriving later matches no branch in LoginCallback, so
		// it triggers no share or invite.
		action = FacebookManager.actionType.Init;
		
		Debug.LogError("App acceleration start????");
		FB.Init(initCallback);
	}

	//シェアへ
	public static void facebookShare(string msg)
	{
		//シェア
		action = FacebookManager.actionType.Share;
		//シェアのメッセージ
		shareMessage = msg;
		// Login asks for the email and publish_actions permissions; after a successful login,
		// LoginCallback reads the stored action and calls callFacebookShare.
		if (!FB.IsLoggedIn) {
			//ログインしてない場合、ログイン処理
			FB.Login("email,publish_actions", LoginCallback);
		} else {
			//ログイン済の場合、シェア処理
			callFacebookShare ();
		}
	}

	//招待へ
	public static void facebookInvite(string msg)
	{
		//招待
		action = FacebookManager.actionType.Invite;
		//招待のメッセージ
		shareMessage = msg;
		// The message stored just above is later sent as the request text in callFacebookInvite,
		// whether that runs here or after login.
		if (!FB.IsLoggedIn) {
			//ログインしてない場合、ログイン処理
			FB.Login("email,publish_actions", LoginCallback);
		} else {
			//ログイン済の場合、招待処理
			callFacebookInvite ();
		}
	}

	//いいね！を送る
	public static void facebookLike()
	{
		//いいね
		action = FacebookManager.actionType.Like;

		//特定のゲームはいいねを別のページに置く用（たとえばGbs2）
		if (LoaderSetting.instance.android_bundleIdentifier.Contains("gbs2"))
		{
			//1つの画面にいいね！シェアの画面を出力して、いいね！を送る時直接に対応するページへ移行してしまう
			Application.OpenURL("https://www.facebook.com/dialog/oauth?client_id="+ FB.AppId+"&redirect_uri=" +
				LoaderSetting_Method. urltarget_instance.Api +"%2Ffacebook%2Flike.php?platform=android&id=gbs2");
		}
		else
		{
			//1つの画面にいいね！シェアの画面を出力して、いいね！を送る時直接に対応するページへ移行してしまう
			Application.OpenURL("https://www.facebook.com/dialog/oauth?client_id="+ FB.AppId+"&redirect_uri=" +
				LoaderSetting_Method. urltarget_instance.Api +"%2Ffacebook%2Flike.php?platform=android&id=gbs");
		}
	}
	
	//ログインコールバック
	static void LoginCallback(FBResult result)
	{
		// A login that was cancelled or failed ends here. Otherwise the branch depends only on the
		// stored action; Init matches no branch, so nothing happens for it.
		if (!FB.IsLoggedIn) {
			return;
		}
		// The checks are separate ifs rather than else-ifs, but action holds one value at a time,
		// so at most one of them runs.
		if (action == FacebookManager.actionType.Share) {
			//シェアの場合、シェア処理
			callFacebookShare ();
		}
		if (action == FacebookManager.actionType.Invite) {
			//招待の場合、招待処理
			callFacebookInvite ();
		}
		if (action == FacebookManager.actionType.Like) {
			//いいねの場合、いいね処理
			callFacebookLike ();
		}
	}
	
	//初期化　コールバック
	static void initCallback()
	{
		//facebook分析用
		FB.ActivateApp();
	}
	
	//シェア処理
	static void callFacebookShare()
	{

		// The share always links to this fixed address; the only per-user part is shareMessage,
		// which is placed in the description as the invite code.
		string url = "http://gbs.game.example";
		Debug.Log(url);
		
		// With a null callback the outcome of the post is not observed, so a cancelled or failed
		// share goes unreported.
		FB.Feed(
		        toId:string.Empty,
		        link:url,
		        linkName:"激鬥學園",
		        linkCaption:string.Empty,
				linkDescription:"輸入我的邀請碼: " + shareMessage + " 即可獲得獎勵",
				picture: "http://gbs.game.example/images/smallbg.png",
		        mediaSource: string.Empty,
		        actionName: string.Empty,
		        actionLink:string.Empty,
		        reference: string.Empty,
		        properties: null,
		        callback: null
        );

	}
	
	//招待処理
	static void callFacebookInvite()
	{
		// Filters, excluded ids and the recipient limit are all null, so the SDK dialog applies
		// its own choices; the null callback leaves the result unhandled.
		FB.AppRequest(
				message: shareMessage,
				filters:null,
				excludeIds: null,
				maxRecipients:null,
				data:string.Empty,
				title:string.Empty,
				callback:null
				);
	}
	
	//いいね処理
	static void callFacebookLike()
	{

	}
	
}
