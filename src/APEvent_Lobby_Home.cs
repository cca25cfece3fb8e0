/*
 * Handles the lobby home screen. Most button handlers play the accept sound and switch lobby
 * states. Many then open an information window whose message key comes from InfomationMessage,
 * looked up by state type name. A press-and-release swipe on the character object rotates the home
 * leader among three slots, using coroutines on the background frame. A banner tap either opens a
 * URL or switches to the banner's state, handing the gacha handler a group id parsed from the
 * image name. Attach handlers set up the raid banner sprite, the banner arrows and the widgets
 * bound to the profile.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

class APEvent_Lobby_Home : APEvent_Lobby_ChildBase
{
	/// <summary>
	/// Keys are state type names without a namespace. Several states share one message key, and
	/// states that are not listed get no window.
	/// </summary>
	public static readonly Dictionary<string ,string > InfomationMessage = new Dictionary< string, string>(){
		{"LLState_Lobby_Home" , "APEvent_Lobby.Event_Select_Home"},
		{"LLState_Lobby_QuestMode" , "APEvent_Lobby.Event_Select_QuestMode" },
		{"LLState_Lobby_Dungeon" , "APEvent_Lobby.Event_Select_QuestMode" },
		{"LLState_Lobby_Coop" , "APEvent_Lobby.Event_Select_QuestMode" },
		{"LLState_Lobby_Monster" , "APEvent_Lobby.Event_Select_Monster" },
		{"LLState_Lobby_Shop" , "APEvent_Lobby.Event_Select_Shop" },
		{"LLState_Lobby_Gasha" , "APEvent_Lobby.Event_Select_Gasha" }, 
		{"LLState_Lobby_Friend" , "APEvent_Lobby.Event_Select_Friend" },
		{"LLState_Lobby_FriendInvite" , "APEvent_Lobby.Event_Select_Friend" },
		{"LLState_Lobby_Rec" , "APEvent_Lobby.APEvent_Lobby_Rec" },
		{"LLState_Lobby_Other" , "APEvent_Lobby.Event_Select_Other" },
		{"LLState_Lobby_RaidBattle" , "APEvent_Lobby.Event_Select_Raid" },
		{"LLState_Lobby_RaidBattleDetail" , "APEvent_Lobby.Event_Select_Raid" },
		{"LLState_Lobby_Lobi" , "APEvent_Lobby.Event_Select_Lobi" },
		{"LLState_Lobby_MissionList" , "APEvent_Lobby.Event_Select_Mission" },
		{"LLState_Lobby_MedalExchange" , "APEvent_Lobby.Event_Select_MedalExchange" }
	};
	
	/// <summary>
	/// Only a press on the object with this name records a swipe start.
	/// </summary>
	private static readonly string colliderObj = "chara_01";
    public BannerList myBanner = null;

    private Vector2 firstTouchPos;//前回タッチした座標を保持

    private void OnPress(bool isDown)
	{
		if (isDown) {
			if((gameObject.name == colliderObj)){
				firstTouchPos = UICamera.currentTouch.pos;//座標の取得
			}
		} else {
			//初タッチが画面外の時は処理をしない
			if(firstTouchPos.magnitude<0.0001f){
				return;
			}

			//10分の1スワイプしていたら処理をする。
			if(Math.Abs(UICamera.currentTouch.pos.x-firstTouchPos.x) >= Screen.width/10){
				// A start x at or to the right of the end x counts as a leftward swipe. Example: a
				// screen width of 1080 gives a 108 pixel threshold by integer division, so moving
				// from x 600 to 450 (150 pixels) rotates left.
				if(firstTouchPos.x >= UICamera.currentTouch.pos.x)
				{
					LocationEntityBase<BackGroundFrame>.getInstance().StartCoroutine(charaLeftRotation());
				}
				else
				{
					LocationEntityBase<BackGroundFrame>.getInstance().StartCoroutine(charaRightRotation());	
				}
				// Resetting to zero makes later releases do nothing until the next press on the
				// character. A release that falls short of the threshold keeps the start point.
				firstTouchPos = Vector2.zero;
			}
		}
	}

	public static void callInformationWindow( string index){
		LobbyInformationController.setActive ( Messages.get( Lobby.getInstance().transform, index) );	
	}

	public static void callInformationWindow(Type state)
	{
		// state.ToString() gives the full type name, so only types outside a namespace can match
		// these keys.
		if(APEvent_Lobby_Home.InfomationMessage.ContainsKey(state.ToString())){
			callInformationWindow(APEvent_Lobby_Home.InfomationMessage[state.ToString()] );
		}

	}
	private IEnumerator charaLeftRotation()
	{
		HomeCharacterController home_chara_controller = HomeCharacterController.getInstance ();
		
		home_chara_controller.ReqFlickLAnim();
		
		// Waits one frame per step until the flick animation ends, and only then changes the
		// leader.
		while(home_chara_controller.IsFlickLEndState() == false){
			yield return true;
		}

		// The leader index wraps over three slots: 2 becomes 0 here, and the right rotation turns
		// 0 into 2.
		home_chara_controller.charaLeaderIdx++;
		if ( home_chara_controller.charaLeaderIdx >= 3 )
			home_chara_controller.charaLeaderIdx = 0;
		
		home_chara_controller.SetActiveIconPos (home_chara_controller.charaLeaderIdx);
		
		// The character list is rebuilt from the parent object before the change animation is
		// requested.
		home_chara_controller.setCharaList (gameObject.transform.parent.gameObject);
		home_chara_controller.ReqChangeLAnim ();		
	}
	
	private IEnumerator charaRightRotation()
	{
		HomeCharacterController home_chara_controller = HomeCharacterController.getInstance ();
		
		home_chara_controller.ReqFlickRAnim();
		
		while(home_chara_controller.IsFlickREndState() == false){
			yield return true;
		}
		
		home_chara_controller.charaLeaderIdx--;
		if ( home_chara_controller.charaLeaderIdx < 0 )
			home_chara_controller.charaLeaderIdx = 2;
		
		home_chara_controller.SetActiveIconPos (home_chara_controller.charaLeaderIdx);
		
		home_chara_controller.setCharaList (gameObject.transform.parent.gameObject);
		home_chara_controller.ReqChangeRAnim ();	
	}

	private void Event_Select_Giftbox()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		changeState ( typeof(LLState_Lobby_PresentBox) );
	}

	private void Event_Select_Telegram()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		// The accept sound plays even when a login notice is already added; in that case nothing
		// else happens, so no second notice is stacked.
		if(LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance(typeof(LLState_LoginNotice)) != null )
			return;

		BackGroundFrame.additive_state = new LLState_LoginNotice ();
	}

	private void Event_Select_Bannar()
	{
        // A banner with an Android URL opens that URL, trimmed, and skips all state handling.
        string url = GetBannarUrl();
		if(!String.IsNullOrEmpty(url))
		{
            Application.OpenURL(url.Trim());
            return;
		}

		if ( String.IsNullOrEmpty(myBanner.state)) {
			Debug.LogWarning ( "Event_Select_Bannar : state error : {0}", myBanner.state);
			return;
		}
		// The trailing digits after the final underscore of the image name become the gacha group
		// id: banner_gacha_12 gives 12. With no match the group value is empty, TryParse fails and
		// 0 is used.
		var re = new Regex(@"_(\d+)$");
		var m = re.Match(myBanner.image);

		Debug.Log ( "****************************** m.Groups[0].Value {0}", m.Groups[1].Value );

		var val = m.Groups[1].Value;

		int id = 0;
		bool result = Int32.TryParse(val, out id);

		if (!result)
		   id = 0;

		APEvent_Lobby_Gasha.SetGroupId(id);
		
		ChangeState (myBanner.state);
	}

    private string GetBannarUrl()
    {
        // Only the Android URL is checked; without one the result is null and the caller falls
        // through to the banner state.
        if (!String.IsNullOrEmpty(myBanner.android_url))
		{
            return myBanner.android_url;
		}

        return null;
    }

	public static void ChangeState( string state)
	{
        string nextState = string.Empty;
		// The story-dungeon name is an alias: it becomes the dungeon state with the STORY type,
		// while a direct dungeon switch sets EVENT. The name must resolve through Type.GetType; an
		// unresolved name yields null, and the ToString call then throws.
		if ( state == "LLState_Lobby_StoryDungeon" ) {
			state = "LLState_Lobby_Dungeon";
			APEvent_Lobby_Dungeon.current_type = APEvent_Lobby_Dungeon.eSingleType.STORY;
			nextState = Type.GetType ( state ).ToString ();
		} else {
			nextState = Type.GetType ( state ).ToString ();
			switch ( nextState ) {
			case "LLState_Lobby_Dungeon":
				APEvent_Lobby_Dungeon.current_type = APEvent_Lobby_Dungeon.eSingleType.EVENT;
				break;
			}
		}
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		changeState (Type.GetType (state));

		// The window message is looked up by the resolved name, so the alias uses the dungeon's
		// key.
		string message = null;
		if(InfomationMessage.ContainsKey(nextState))
		{
			message = InfomationMessage[nextState];
		}
		if (message != null) {
			callInformationWindow (message);
		}
	}

	private void Event_Select_Bannar_Arrow_L(){
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		HomeBannerController banner = HomeBannerController.getInstance();
		banner.moveLeft ();
	}
	private void Event_Select_Bannar_Arrow_R(){
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		HomeBannerController banner = HomeBannerController.getInstance();
		banner.moveRight ();
	}
	
	private void Event_Select_Friend(){
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		changeState ( typeof(LLState_Lobby_Friend) );
	}
	
	private void Event_Select_Other(){
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		changeState ( typeof(LLState_Lobby_Other) );
		callInformationWindow ( typeof(LLState_Lobby_Other) );
	}

	private void Event_Select_Community(){
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		changeState ( typeof(LLState_Lobby_Lobi) );
		callInformationWindow ( typeof(LLState_Lobby_Lobi) );
	}

	private void Event_Select_RecPlay(){
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		BattleRec.RecList ();
	}
	
	private void Event_Select_Mission() {
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		changeState ( typeof(LLState_Lobby_MissionList) );
		callInformationWindow ( typeof(LLState_Lobby_MissionList) );
	}

	private void Event_Select_Dungeon(){
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		changeState ( typeof(LLState_Lobby_QuestMode) );
		callInformationWindow ( "APEvent_Lobby.Event_Select_QuestMode" );
	}
	private void Event_Select_RaidBattle(){
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		changeState ( typeof(LLState_Lobby_RaidBattle) );
		callInformationWindow ( typeof(LLState_Lobby_RaidBattle) );
	}

	private void Event_RaidBannerSet( LPDSendMessageTelegram args)
	{
		GameObject g = args.gameObject;
		GetRaidBattleBannerResult res = LoadJsons_GetRaidBattleBanner.getGetRaidBattleBannerResult();
		if(res == null) return;

		string sprite_name = res.homeImage;
		string atlasname = res.homeAtlas;
		string bundlename = res.homeBundle;
		// All three names are needed; if any is missing, the banner object is left as it was.
		if(string.IsNullOrEmpty(bundlename) || string.IsNullOrEmpty(atlasname) || string.IsNullOrEmpty(sprite_name)) return;

		// The bundle must already be in the downloaded table, because it is not fetched here.
		AssetBundle bundle = AssetBundleDLFromXML.instance.table(bundlename);
		if(bundle == null) {
			Debug.LogError("not found bundle, please preload this bundle ( {0} )", bundlename);
			return;
		}
		UIAtlas atlas = new FactoryPrefabFromAssetBundle().load<UIAtlas>(bundlename, atlasname);
		if(atlas == null) {
			Debug.LogError("not found atlas, bundle:{0}, name:{1}", bundlename, atlasname);
			return;
		}

		UISprite sprite = g.GetComponent<UISprite>();
		if(sprite == null) {
			Debug.LogError("not found sprite, {0}", g);
			return;
		}
		
		sprite.atlas = atlas;
		sprite.spriteName = sprite_name;

		// Each button under the parent that tweens this sprite gets the same sprite for all four
		// states, so hovering or pressing keeps the raid image.
		Transform root = g.transform.parent;
		UIButton[] buttons = root.GetComponentsInChildren<UIButton>();
		foreach (var button in buttons) {
			if(button.tweenTarget == sprite.gameObject) {
				button.disabledSprite = sprite_name;
				button.hoverSprite = sprite_name;
				button.pressedSprite = sprite_name;
				button.normalSprite = sprite_name;
			}
		}

		// The object is shown only after every lookup has succeeded.
		g.SetActive(true);
	}

	private void Attach_Giftbox( LPDSendMessageTelegram args)
	{
		ParameterUserProfile.instance.AttachParameter (args);
	}

	private void Attach_Mission( LPDSendMessageTelegram args )
	{
		ParameterUserProfile.instance.AttachParameter (args);
	}	

	private void Attach_Friend( LPDSendMessageTelegram args)
	{
		ParameterUserProfile.instance.AttachParameter (args);		
	}	

	private void Attach_Banner_Arrow_L( LPDSendMessageTelegram args )
	{
		args.gameObject.SetActive(true);
	}
	private void Attach_Banner_Arrow_R( LPDSendMessageTelegram args )
	{
		// The right arrow appears only when there are two or more banners; the left arrow is
		// always shown.
		if(getBanner().Count <= 1){
			args.gameObject.SetActive( false);
			return;
		}
		args.gameObject.SetActive(true);
	}
	public Dictionary<string, BannerList> getBanner()
	{
		return ISettingGetter<JsonData_BannerList, BannerList>.GetAll ();
	}

	private void Event_Select_CardDetail()
	{
		Debug.Log ( "=================================== Event_Select_CardDetail" );
		// Skips the click when no home character controller exists.
		if(HomeCharacterController.getInstance()==null){return;}

		HomeCharacterController.getInstance ().OnCardClick ();
	}

	/** 審査済み情報の削除 */
	private void Event_DeleteReview(){
		// The object stays active while the review flag is off.
		if(!MstDefinesGetter.GetCommon().review_bool) return;

		gameObject.SetActive(false);
	}
}
