/*
 * Shows fixed-phrase chat between the two players of a cooperative battle. Awake loads four
 * comma-separated lists (phrases, voices, font sizes, balloon numbers) that are indexed in
 * parallel by phrase. Update retries SetUp each frame until WSCoopBattle.Start has set playerType
 * and the UI objects are found, then runs UpdateChat. Each frame UpdateChat applies the on/off and
 * pause flags to the static chat_state, shows or hides each side's buttons against balloon timers,
 * acts on chat_state and shows any received phrase. Four slots are used: 0 and 1 belong to the
 * host side, 2 and 3 to the guest side.
 */
using System.Collections.Generic;
using UnityEngine;
using SMVC.Quest;


public class WSMatchingBattleUI : SystemBase<WSMatchingBattleUI> {
	public enum ChatState{
		NORMAL,			// 通常
		CHAT_OPEN,		// メニュー開
		SELECT_MSG,		// メッセージを選択して送信
		MSG_VIEW,		// 相手のチャットを表示
		TURN_UI_OFF,			// チャットUIを消す
		MY_TURN,		// 自分のターン開始
		OTHER_TURN,		// 相手のターン開始
		CHAT_UI_OFF,	// UI消す
		CHAT_UI_ON,		// UI出す
	}

	public enum CoopChatState{
		Setup,			// セットアップ
		Update,			// 更新
	}
	public enum PlayerType{
		None,			// 設定されていない
		Host,			// ホスト
		Guest,			// ゲスト
	}

	private List<string> voiceType;
	private List<string> chatTextList;		// 表示するメッセジ
	private List<string> chatFontSize;		// 表示する文字のフォントサイズ
	private List<string> chatChatBalloon;	// 表示するメッセージのバルーン部分のイメージ名

	// 文字
	private UILabel chatMsgUI;				// チャットバルーンに表示するメッセージのラベル

	public static PlayerType playerType;
	private CoopChatState Step;
	/// <summary>
	/// Static and public, so chat_state, select_id and chara_id can be set from outside;
	/// BattleChatState acts on them each frame.
	/// </summary>
	public static ChatState chat_state;					// 今の状態
	public static int select_id;						// 今決めたメッセージのID
	public static int chara_id = 1;
	// 親
	private GameObject ChatPart;						// チャットパーツの親
	private GameObject ChatWindow;						// チャットウィンドウ

	/// <summary>
	/// Four slots: two buttons and two balloons for each side, in slot order A1, A2, B1, B2.
	/// </summary>
	private int ChatObjectCount = 4;					// チャットオブジェクトの数
	private List<GameObject> chat_button;				// チャットボタンのGameObject
	/// <summary>
	/// Seconds a balloon stays up; while its slot timer runs, that slot's button is hidden.
	/// </summary>
	private float startTime = 3.0f;							// バルーン表示時間
	private GameObject[] chatmsg;						// ・バルーンのウィンドウ
	private float[] timer;							// バルーンのタイマー
	
	public int Send_Msg_Id;								// 送るメッセージのナンバー
	public int Send_Chara_Id;							// 送るキャラクターのナンバー
	/// <summary>
	/// Set together with Resp_Msg_Id and Resp_Chara_Id to show a received phrase; OtherChat
	/// consumes it once.
	/// </summary>
	public bool RequestMsg;
	public int Resp_Msg_Id;								//　帰ってくるメッセージのナンバー
	public int Resp_Chara_Id;							// 帰ってくるキャラクターナンバー
	
	public bool PauseFlg;								// クエストをポーズした時
	public bool UI_OFF_FLG;								// チャットを消す時
	public bool UI_ON_FLG;								// チャットを出す時
	/// <summary>
	/// Starts true so the first frame without PauseFlg sets chat_state to NORMAL.
	/// </summary>
	private bool pause = true;
	private GameObject window;

	void Awake()	// startで行うとホストに接続した段階で行われない
	{
		// Reset in Awake rather than Start; SetUp then waits until WSCoopBattle.Start has set Host
		// or Guest.
		playerType = PlayerType.None;
		InitSetting();
		Step = CoopChatState.Setup;
	}

	void Start()
	{
		//オブジェクト初期化処理
		chatmsg = new GameObject[ChatObjectCount];
		// Timers start at zero, so once setup is done every balloon is hidden and the own side's
		// buttons are shown.
		timer = new float[ChatObjectCount];

		//リストの初期化処理
		if (chat_button == null)
		{
			chat_button = new List<GameObject>();
		}
		else
		{
			chat_button.Clear();
		}
	}

	void Update()
	{
		switch (Step) {
		case CoopChatState.Setup:
			// SetUp is retried every frame until it returns true.
			if (SetUp ()) {
				Step = CoopChatState.Update;
			}
			break;
		case CoopChatState.Update:

			//更新処理
			UpdateChat ();

			break;
		}
	}

	private void UpdateChat()
	{
		// chat_state チャットモード設定
		if(UI_OFF_FLG){
			chat_state = ChatState.CHAT_UI_OFF;
		}
		// Checked after UI_OFF_FLG, so CHAT_UI_ON wins when both are set; neither flag is cleared
		// here, so each keeps forcing its state every frame while set.
		if(UI_ON_FLG){
			chat_state = ChatState.CHAT_UI_ON;
		}
		if(Quest.getInstance() == null ){
			chat_state = ChatState.CHAT_UI_OFF;
			return ;
		}else
			if(!Quest.getInstance ().matchingflg){
			chat_state = ChatState.CHAT_UI_OFF;
			ChatPart.SetActive(false);
			return ;
		}

		//Pauseメニュー表示処理
		EnableUI ();
		
		//ボタン表示処理
		EnableChatButton ();

		// チャットUI表示状態
		BattleChatState ();

		// バルーン表示・音声再生
		OtherChat();
	}

	private void EnableUI()
	{
		//ポーズメニュー開いている間、チャットUIを消す//
		if (PauseFlg) {
			chat_state = ChatState.CHAT_UI_OFF;
			pause = true;	// チャットオフ状態に一回入ったか
		} else {
			// ポーズ解除で通常状態に戻す //
			if (pause) {
				chat_state = ChatState.NORMAL;
				pause = false;
			}
		}
	}

	private void OtherChat(){
		if (!RequestMsg)
			return;

		MsgNo (Resp_Msg_Id,Resp_Chara_Id);
		// Cleared after showing, so a received phrase is displayed once.
		RequestMsg = false;
	}

	private void BattleChatState()
	{
		switch (chat_state) {
		case ChatState.NORMAL:
			ChatWindow.SetActive(false);
			break;
		case ChatState.CHAT_OPEN:
			ChatWindow.SetActive(true);
			break;
		case ChatState.SELECT_MSG:
			//送信状態
			Send_Msg_Id = select_id;
			Send_Chara_Id = chara_id;
			MsgNo(Send_Msg_Id,Send_Chara_Id);
			if(Quest.getInstance().matchingflg)
			{
				SystemBase<WSCoopBattle>.Instance.sendPatternChat(Send_Msg_Id,Send_Chara_Id);
			}
			ChatWindow.SetActive(false);
			chat_state = ChatState.NORMAL;
			break;
		case ChatState.MY_TURN:
			// Turn states do nothing here beyond returning to NORMAL.
			chat_state = ChatState.NORMAL;
			break;
		case ChatState.OTHER_TURN:
			chat_state = ChatState.NORMAL;
			break;
		case ChatState.TURN_UI_OFF:
			chat_state = ChatState.NORMAL;
			break;
		case ChatState.CHAT_UI_OFF:
			// CHAT_UI_OFF is not reset, so buttons and window stay hidden each frame until another
			// state is set.
			for(int i = 0;i < chat_button.Count ; i ++)
			{
				chat_button[i].SetActive(false);
			}
			ChatWindow.SetActive(false);
			break;
		case ChatState.CHAT_UI_ON:
			// Only the own side's two buttons are shown: slots 0 and 1 for the host, 2 and 3 (i +
			// 2) for the guest.
			for(int i = 0 ; i < 2 ; i ++)
			{
				if(playerType == PlayerType.Host)
				{
					chat_button[i].SetActive(true);
				}
				else
				{
					chat_button[i+2].SetActive(true);
				}
			}
			chat_state = ChatState.NORMAL;
			break;
		}
	}

	private void EnableChatButton()
	{
		for (int i = 0; i < ChatObjectCount; i++) {
			// 描画時間が０秒以下の時、バルーンを非表示し、ボタンを表示する
			if (timer [i] <= 0f) {
				if (chatmsg [i].activeSelf) {
					chatmsg [i].SetActive (false);
				}
				if(!chat_button[i].activeSelf){
					if(i < 2)
					{
						chat_button[i].SetActive(playerType == PlayerType.Host);
					}
					else
					{
						chat_button[i].SetActive(playerType == PlayerType.Guest);
					}
				}
			}else{ // 時間があるならば
				timer[i] -=  UnityEngine.Time.deltaTime;
				chat_button[i].SetActive(false);
			}
		}
	}

	private bool SetUp()
	{
		//	親を取得
		ChatPart = this.transform.FindChild("chat_parts" ).gameObject;
		
		// パーツだけオフにしておく
		if (!Quest.getInstance().matchingflg) {
			ChatPart.SetActive(false);
		}
		if (playerType == PlayerType.None)
		{
			return false;
		}
		//	チャットのメッセージ部分を取得
		GameObject tempWindow = this.transform.FindChild( "chat_parts/chat_window" ).gameObject;
		if ( tempWindow == null )
		{
			return false;
		}
		ChatWindow = tempWindow;
		ChatWindow.SetActive( false );

		// チャットのメッセージを割り振る	
		for ( int i = 0; i < chatTextList.Count; i++ )
		{
			int j = 1 + i;
			// Label names are two-digit padded up to 10: i = 0 gives item_01, i = 9 gives item_10,
			// i = 10 gives item_11. chatFontSize needs an entry for each phrase; it is parsed with
			// int.Parse, which throws on non-numeric text.
			if (i < 10) {
				UILabel label = this.transform.FindChild("chat_parts/chat_window/grid/item_" + j.ToString().PadLeft(2,'0') + "/label" ).gameObject.GetComponent<UILabel>();

				if ( label == null )
				{
					return false;
				}
				label.text = chatTextList[i];
				label.fontSize = int.Parse(chatFontSize[i]);
			} else {
				UILabel label = this.transform.FindChild("chat_parts/chat_window/grid/item_" + j.ToString() + "/label").gameObject.GetComponent<UILabel>();
				if ( label == null )
				{
					return false;
				}

				label.text = chatTextList[i];
				label.fontSize = int.Parse(chatFontSize[i]);
			}
		}

		// UIボタンの取得
		GameObject A1 = this.transform.FindChild( "chat_parts/chat_button_playerA_01" ).gameObject;
		if ( A1 == null )
		{
			return false;
		}
		
		// Buttons are added in the order A1, A2, B1, B2, which fixes the slot numbers the rest of
		// the class relies on; A buttons start visible for the host, B buttons for the guest.
		A1.SetActive(playerType == PlayerType.Host);
		chat_button.Add( A1 );
		
		GameObject A2 = this.transform.FindChild( "chat_parts/chat_button_playerA_02" ).gameObject;
		if ( A2 == null )
		{
			return false;
		}
		
		A2.SetActive(playerType == PlayerType.Host);
		chat_button.Add( A2 );
		
		GameObject B1 = this.transform.FindChild( "chat_parts/chat_button_playerB_01" ).gameObject;
		if ( B1 == null )
		{
			return false;
		}
		
		B1.SetActive(playerType == PlayerType.Guest);
		chat_button.Add( B1 );
		
		GameObject B2 = this.transform.FindChild( "chat_parts/chat_button_playerB_02" ).gameObject;
		if ( B2 == null )
		{
			return false;
		}
		
		B2.SetActive(playerType == PlayerType.Guest);
		chat_button.Add( B2 );
		
		// バルーンの割り振り begin
		for (int i = 0; i < 2; i++) {
			int j = i + 1;
			// playerA balloons fill slots 0 and 1 and playerB balloons fill slots 2 and 3,
			// matching the buttons.
			GameObject balloon = this.transform.FindChild("chat_parts/chat_balloon_playerA_" + j.ToString().PadLeft(2,'0')).gameObject;
			
			if ( balloon == null )
			{
				return false;
			}
			chatmsg[i] = balloon;
		}
		
		for (int i = 0; i < 2; i++) {
			int j = i + 1;
			GameObject balloon = this.transform.FindChild("chat_parts/chat_balloon_playerB_" + j.ToString().PadLeft(2,'0')).gameObject;
			
			if ( balloon == null )
			{
				return false;
			}
			chatmsg[i+2] = balloon;
		}
		
		return true;
		
	}


	// チャット用のメッセージ表示
	// 表示するメッセージナンバーを指定　ナンバーは１からスタート
	// id	メッセージのナンバー
	// charaid	誰がチャットするか
	private void MsgNo(int id,int charaid){
		// Both arguments are 1-based: id 3 with charaid 2 uses phrase index 2 and slot 1.
		int index = id - 1;
		int ChrNo = charaid - 1;
		GameObject msg = chatmsg [ChrNo];
		msg.SetActive(true);


		// 一旦全部のウィンドウを非表示
		for (int i=1;i < voiceType.Count+1;i++) {
			// フキダシの初期化
			string msgbox = string.Empty;
			// Every balloon child of the slot, from balloon01 up to one per voiceType entry and
			// with the same padding, is hidden first so only the new one shows.
			if(i < 10){
				msgbox = "balloon" + i.ToString ().PadLeft (2, '0');
			}else{
				msgbox = "balloon" + i.ToString ();
			}
			GameObject msgOff = msg.transform.FindChild (msgbox).gameObject;
			msgOff.SetActive (false);
		}

		// メッセージの取得
		if(int.Parse(chatChatBalloon[index]) < 10){
			string msgtext = "balloon" + chatChatBalloon[index].ToString().PadLeft (2, '0') + "/phrase"+ chatChatBalloon[index].ToString().PadLeft (2, '0');
			chatMsgUI = chatmsg[ChrNo].transform.FindChild(msgtext).gameObject.GetComponent<UILabel> ();
		}else{
			string msgtext = "balloon" + chatChatBalloon[index].ToString() + "/phrase"+ chatChatBalloon[index].ToString();
			chatMsgUI = chatmsg[ChrNo].transform.FindChild(msgtext).gameObject.GetComponent<UILabel> ();
		}
		chatMsgUI.text = chatTextList [id - 1];
		chatMsgUI.fontSize = int.Parse (chatFontSize [id - 1]);
		
		if (int.Parse (chatChatBalloon [index]) < 10) {
			window = msg.transform.FindChild ("balloon" + chatChatBalloon [index].PadLeft (2, '0')).gameObject;
		} else {
			window = msg.transform.FindChild ("balloon" + chatChatBalloon [index]).gameObject;		

		}
		window.SetActive(true);

		// Restarts the slot's display time; EnableChatButton counts it down and hides the balloon
		// when it reaches zero.
		timer[charaid - 1] = startTime;

		// ボイス再生
		if(charaid == 1)
		{
			// Speaker numbers map to PlList1 entries 1→0, 2→2, 3→1 and 4→3, and the voice played
			// is the phrase's voiceType entry.
			SystemBase<AudioManager2>.Instance.ReqVoice(LoadJsons_VoiceSetting.Get(SystemBase<BattleSystem>.Instance.PlList1[0].ChrType), this.voiceType[index]);
		}
		if(charaid == 2)
		{
			SystemBase<AudioManager2>.Instance.ReqVoice(LoadJsons_VoiceSetting.Get(SystemBase<BattleSystem>.Instance.PlList1[2].ChrType), this.voiceType[index]);
		}
		if(charaid == 3)
		{
			SystemBase<AudioManager2>.Instance.ReqVoice(LoadJsons_VoiceSetting.Get(SystemBase<BattleSystem>.Instance.PlList1[1].ChrType), this.voiceType[index]);
		}
		if(charaid == 4)
		{
			SystemBase<AudioManager2>.Instance.ReqVoice(LoadJsons_VoiceSetting.Get(SystemBase<BattleSystem>.Instance.PlList1[3].ChrType), this.voiceType[index]);
		}
	}

	// メッセージチャットの初期化
	public void InitSetting()
	{
		// リストの初期化
		if (voiceType == null)
		{
			// Existing lists are cleared rather than replaced, so calling again reloads instead of
			// appending.
			voiceType = new List<string>();
		}
		else
		{
			voiceType.Clear();
		}
		if (chatTextList == null)
		{
			chatTextList = new List<string>();
		}
		else
		{
			chatTextList.Clear();
		}
		if (chatFontSize == null)
		{
			chatFontSize = new List<string>();
		}
		else
		{
			chatFontSize.Clear();
		}
		if (chatChatBalloon == null)
		{
			chatChatBalloon = new List<string>();
		}
		else
		{
			chatChatBalloon.Clear();
		}

		// リソースの読み込み
		string[] list = Messages.get( LocationEntityBase<QuestMainMenu>.getInstance().transform, "CoopMatching.ChatMsg" ).Split( ',' );
		// Each message key holds a comma-separated list; nothing checks that the four lists have
		// the same length, so phrase index i needs an entry in each.
		string[] vlist = Messages.get( LocationEntityBase<QuestMainMenu>.getInstance().transform, "CoopMatching.ChatVoice" ).Split( ',' );
		string[] flist = Messages.get( LocationEntityBase<QuestMainMenu>.getInstance().transform, "CoopMatching.ChatFontSize" ).Split( ',' );
		string[] blist = Messages.get( LocationEntityBase<QuestMainMenu>.getInstance().transform, "CoopMatching.ChatBalloon" ).Split( ',' );

		// リストに登録
		for ( int i = 0; i < vlist.Length; i++ )
		{
			voiceType.Add( vlist[i] );
		}
		
		for ( int i = 0; i < list.Length; i++ )
		{
			chatTextList.Add( list[i] );
		}
		for ( int i = 0; i < flist.Length; i++ )
		{
			chatFontSize.Add( flist[i] );
		}

		for ( int i = 0; i < blist.Length; i++ )
		{
			chatChatBalloon.Add( blist[i] );
		}
	}
}
