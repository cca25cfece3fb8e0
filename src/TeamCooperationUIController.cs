/*
 * Drives the co-op battle overlay: the turn label and countdown, a popup when play goes back to
 * single mode, and the chat buttons. Update does a one-time setup, only in co-op and only after
 * QuestMainMenu's messages have loaded: it keeps the quest's room, shows the chat and adds
 * WSMatchingBattleUI before WSCoopBattle. While the turn panel is active it reads
 * WSCoopBattle.Instance every frame. The chat handlers only set static fields on
 * WSMatchingBattleUI, and destroying the object asks the room to close.
 */
using UnityEngine;

namespace SMVC.Quest
{
	/// <summary>
	/// 協力バトルの UI (QuestMainMenu の TeamCooperation): ターンと残り時間の表示、一人プレイに戻った知らせ、
	/// チャットのボタン. 協力プレイなら、QuestMainMenu のメッセージが読めたところでチャット (WSMatchingBattleUI) と
	/// WSCoopBattle を付ける (チャットの Awake が WSCoopBattle の Start より先になる)
	/// </summary>
	public class TeamCooperationUIController : SystemBase<TeamCooperationUIController>
	{
		GameObject mTurn;
		GameObject mPopup;
		bool mIsSetup;
		Room mRoom;

		string message( string key )
		{
			return Messages.get( LocationEntityBase<QuestMainMenu>.getInstance().transform, "TeamCooperation." + key );
		}

		void Awake()
		{
			mTurn = transform.Find( "turn" ).gameObject;
			mPopup = transform.Find( "popup" ).gameObject;
			mTurn.SetActive( false );
			mPopup.SetActive( false );
		}

		void Update()
		{
			global::Quest quest = global::Quest.getInstance();
			if( !mIsSetup && quest != null && quest.matchingflg && Messages.isLoaded( typeof( QuestMainMenu ).ToString() ) ) {
				// Set first so the components are added only once.
				mIsSetup = true;
				mRoom = quest.wsClient;
				GameObject chat = transform.Find( "chat" ).gameObject;
				chat.SetActive( true );
				chat.AddComponent<WSMatchingBattleUI>();
				gameObject.AddComponent<WSCoopBattle>();
			}
			if( mTurn.activeSelf ) {
				WSCoopBattle coop = WSCoopBattle.Instance;
				mTurn.transform.Find( "Label_turn" ).GetComponent<UILabel>().text = message( coop.mIsMyTurn ? "MyTurn" : "OtherTurn" );
				// Rounded up, so 0.2 seconds left still shows 1.
				mTurn.transform.Find( "Label_time" ).GetComponent<UILabel>().text = Mathf.CeilToInt( coop.mOperationTimer ).ToString();
			}
		}

		//	クエストを出る: 部屋も閉じる (相手には退室が伝わる)
		void OnDestroy()
		{
			if( mRoom != null ) mRoom.requestDestroyRoom( Room.RoomDestroyReason.normal );
		}

		/// <summary>
		/// ターンの表示
		/// </summary>
		public void SetActive( bool active )
		{
			mTurn.SetActive( active );
		}

		/// <summary>
		/// 一人プレイに戻った知らせ. type 1: 相手との通信が切れた, 2: 相手がリタイアした
		/// </summary>
		public void SingleModePopUp( int type )
		{
			mPopup.transform.Find( "Label_message" ).GetComponent<UILabel>().text = message( "SingleMode" + type );
			mPopup.SetActive( true );
		}

		void Event_Popup_Close()
		{
			mPopup.SetActive( false );
		}

		//	チャットのボタン (chat_button_playerA_01 ～ B_02 が 1 ～ 4): 窓を開く
		void Event_Chat_Open( GameObject button )
		{
			// Example: chat_button_playerB_02 ends in "02", giving 2 + 2 = 4, and playerA_01 gives
			// 0 + 1 = 1. The last two characters of the name must be digits.
			WSMatchingBattleUI.chara_id = ( button.name.Contains( "playerB" ) ? 2 : 0 ) + int.Parse( button.name.Substring( button.name.Length - 2 ) );
			WSMatchingBattleUI.chat_state = WSMatchingBattleUI.ChatState.CHAT_OPEN;
		}

		//	窓のメッセージ (item_NN) を選んで送る
		void Event_Chat_Select( GameObject item )
		{
			// Example: item_03 gives select_id 3.
			WSMatchingBattleUI.select_id = int.Parse( item.name.Substring( "item_".Length ) );
			WSMatchingBattleUI.chat_state = WSMatchingBattleUI.ChatState.SELECT_MSG;
		}
	}
}
