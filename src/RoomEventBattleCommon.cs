/*
 * Holds the co-op battle's sync state: the step numbers received and acknowledged for each kind,
 * block-end numbers, the agreed continue choice and a lost flag. onMessage fills this state from
 * incoming notifications and echoes receipts back, and callers poll it through syncCheckStep,
 * mIsSyncBlockEnd and syncContinue. update watches the synced-step retries and the continue
 * countdown. Once clearCoopQuest sets mIsLost, sending and message handling stop and isMyChara
 * treats every character as local.
 */
using UnityEngine;

namespace SMVC.Quest
{
	/// <summary>
	/// 協力バトルのルームイベント (WSCoopBattle が付ける).
	/// ターンごとに、操作する側には RoomEventOperate、見る側には RoomEventWaiting を新しく付けて入力を同期する.
	/// ステップ、ブロック終了、コンティニュー、リタイア、チャットはここで送受信する.
	/// ホストは PlList1 の偶数番、ゲストは奇数番のキャラを操作する.
	/// 相手を失うと clearCoopQuest で一人プレイに戻る.
	/// </summary>
	public class RoomEventBattleCommon : IRoomEvent
	{
		public Room mRoom	{get;set;}
		public bool mIsActive	{get;set;}

		RoomEventOperate	mOperate;
		RoomEventWaiting	mWaiting;
		int[]	mRcvStep	= { -1, -1, -1 };	//	相手から来たステップ (SyncStepType ごと)
		int[]	mAckStep	= { -1, -1, -1 };	//	相手が受け取ったステップ
		/// <summary>
		/// One retry slot per step kind, indexed like mRcvStep and mAckStep, so kind must be 0, 1
		/// or 2.
		/// </summary>
		WSRetryUnit[]	mStepRetry	= new WSRetryUnit[3];
		/// <summary>
		/// This side's last sent block end; mRcvBlock is the partner's. Equal values mean the block
		/// end is synced.
		/// </summary>
		int		mBlock		= -1;
		int		mRcvBlock	= -1;
		int		mContinue	= -1;		//	決まったコンティニューの選択 (BattleSystem.eGSTEP)
		/// <summary>
		/// Once set, sendContinue neither records nor sends, and the countdown in update stops.
		/// </summary>
		bool	mIsContinueLock;
		/// <summary>
		/// Set when the room is destroyed; syncCheckStep then falls back to solo play.
		/// </summary>
		bool	mIsDestroyed;
		bool	mIsLost;				//	一人プレイに戻った

		public bool mIsMyTurn
		{
			get
			{
				BattleSystem battle = BattleSystem.Instance;
				if( battle.AlivePlList1.Count == 0 ) return false;
				// Maps the current living character back to its index in the full PlList1, so the
				// even/odd split holds after deaths. For example, if PlList1 index 1 has died, the
				// second living character is index 2, which the host owns.
				return isMyChara( battle.PlList1.IndexOf( battle.AlivePlList1[ battle.mPlChr1Index ] ) );
			}
		}
		/// <summary>
		/// True only after startInput gives this side the turn and before the operate event reports
		/// a launch.
		/// </summary>
		public bool mIsOperate			{ get { return mOperate != null && !mOperate.mIsLaunch; } }
		public bool mIsContinue			{ get; private set; }
		public bool mIsOrderGameStep	{ get; private set; }	//	ホストからステップの指示が来た
		public bool mIsBattleEnd		{ get; set; }
		public bool mIsSyncBlockEnd		{ get; set; }

		/// <summary>
		/// PlList1 の chrIdx 番が自分のキャラか. 一人プレイに戻ったら全部自分
		/// </summary>
		public bool isMyChara( int chrIdx )
		{
			if( mIsLost || mRoom == null ) return true;
			// Host owns even indices, guest odd: for the guest, index 3 gives (false) == false,
			// which is true.
			return ( chrIdx % 2 == 0 ) == mRoom.mIsOwnHost;
		}

		public void init()
		{
		}

		public void update()
		{
			if( mIsActive == false || mIsLost ) return;

			//	相手が受け取らないまま送り直しが尽きた
			foreach( WSRetryUnit retry in mStepRetry ) {
				// Any failed step retry closes the room with the timeout reason.
				if( retry != null && retry.isFailed ) {
					mRoom.requestDestroyRoom( Room.RoomDestroyReason.timeout );
					return;
				}
			}
			//	コンティニューを選ぶ時間が切れたら失敗
			if( mIsContinue && mContinue < 0 && !mIsContinueLock ) {
				WSCoopBattle.Instance.mContinueOperationTimer -= Time.deltaTime;
				if( WSCoopBattle.Instance.mContinueOperationTimer <= 0 ) {
					lockContinueFailed();
				}
			}
		}

		public void onRoomCreate()
		{
		}

		public void onRoomIn( Room.RoomMember memberData )
		{
		}

		//	相手が出た: 部屋を閉じる
		public void onRoomOut( Room.RoomMember memberData )
		{
			mRoom.requestDestroyRoom( Room.RoomDestroyReason.memberRoomout );
		}

		public void onRoomDestroy( Room.RoomMember memberData, Room.RoomDestroyReason reason )
		{
			mRoom.wsLog( "[RoomEventBattleCommon] onRoomDestroy " + reason.ToString() );
			// Marked first so any later syncCheckStep also returns true.
			mIsDestroyed = true;
			clearCoopQuest();
		}

		public void onMessage( string eventId, string body )
		{
			if( mIsActive == false || mIsLost ) return;
			switch( eventId ) {
			case "GameStepNotify": {
				WSUserBCData.GameStepNotify data = WSConnect.parseMessage<WSUserBCData.GameStepNotify>( body );
				if( data == null ) break;
				// Keeps only the partner's latest step for each kind; syncCheckStep compares
				// against it.
				mRcvStep[ data.kind ] = data.step;
				if( data.isHost ) mIsOrderGameStep = true;
				// A synced step is echoed back as RcvGameStepNotify with this side's vsid and
				// isSync cleared. That sets the sender's mAckStep and so ends its retries.
				if( data.isSync ) {
					data.vsid = mRoom.mMyVsid;
					data.isSync = false;
					mRoom.sendMessage( "RcvGameStepNotify", data );
				}
				break;
			}
			case "RcvGameStepNotify": {
				WSUserBCData.GameStepNotify data = WSConnect.parseMessage<WSUserBCData.GameStepNotify>( body );
				if( data != null ) mAckStep[ data.kind ] = data.step;
				break;
			}
			case "BlockEndNotify": {
				WSUserBCData.BlockEndNotify data = WSConnect.parseMessage<WSUserBCData.BlockEndNotify>( body );
				if( data == null ) break;
				mRcvBlock = data.block;
				// Synced only when both sides report the same block; whichever side reports second
				// sees the match.
				mIsSyncBlockEnd = ( mBlock == mRcvBlock );
				data.vsid = mRoom.mMyVsid;
				// The receipt goes back whether or not the blocks match, and it answers the
				// partner's sendMessageResponse.
				mRoom.sendMessage( "RcvBlockEndNotify", data );
				break;
			}
			case "ContinueNotify": {
				WSUserBCData.ContinueNotify data = WSConnect.parseMessage<WSUserBCData.ContinueNotify>( body );
				// The partner's choice becomes the agreed one and overwrites any local choice.
				if( data != null ) mContinue = data.selected;
				break;
			}
			case "RetireNotify":
				setRetireWindow();
				break;
			case "PatternChatNotify": {
				WSUserBCData.PatternChatNotify data = WSConnect.parseMessage<WSUserBCData.PatternChatNotify>( body );
				WSMatchingBattleUI ui = WSMatchingBattleUI.Instance;
				if( data != null && ui != null ) {
					ui.Resp_Msg_Id = data.msgId;
					ui.Resp_Chara_Id = data.chrId;
					ui.RequestMsg = true;
				}
				break;
			}
			}
		}

		public void onError( WSNLibClientError error )
		{
		}

		public void onResponseTimeout( WSNLibResponse responseData )
		{
		}

		//------------------------------------------------------
		//	入力
		//------------------------------------------------------
		/// <summary>
		/// ターンの入力の始め: 自分の番なら操作、相手の番なら相手の操作を待つ
		/// </summary>
		public void startInput()
		{
			if( mIsLost || mRoom == null ) return;
			// Both old events are detached before a new one is attached, so exactly one of
			// mOperate and mWaiting is set for the turn.
			mRoom.detachRoomEvent( mOperate );
			mRoom.detachRoomEvent( mWaiting );
			mOperate = null;
			mWaiting = null;
			if( mIsMyTurn ) {
				mOperate = (RoomEventOperate)mRoom.attachRoomEvent( new RoomEventOperate() );
			}
			else {
				mWaiting = (RoomEventWaiting)mRoom.attachRoomEvent( new RoomEventWaiting() );
			}
			switchChatUI();
		}

		public void forceInputEnd()
		{
			if( mOperate != null ) mOperate.forceInputEnd();
			if( mWaiting != null ) mWaiting.forceInputEnd();
		}

		//	止めている間は操作の時間が減らない
		public void pauseInput( bool isPause )
		{
			if( mOperate != null ) mOperate.mIsActive = !isPause;
		}

		public void sendLaunch( WSUserBCData.ObjVec3 dir )
		{
			// Launch, skill and break sends go out only while this side holds the turn; otherwise
			// they are ignored.
			if( mOperate != null ) mOperate.sendLaunch( dir );
		}

		public void sendSkillUse( int unitId )
		{
			if( mOperate != null ) mOperate.sendSkillUse( unitId );
		}

		public void sendBreakImpact()
		{
			if( mOperate != null ) mOperate.sendBreakImpact();
		}

		//	ターンの変わり目でチャットの窓を閉じる
		public void switchChatUI()
		{
			WSMatchingBattleUI.chat_state = mIsMyTurn ? WSMatchingBattleUI.ChatState.MY_TURN : WSMatchingBattleUI.ChatState.OTHER_TURN;
		}

		public void sendPatternChat( int msgId, int chrId )
		{
			if( mIsLost ) return;
			WSUserBCData.PatternChatNotify body = new WSUserBCData.PatternChatNotify();
			body.vsid = mRoom.mMyVsid;
			body.msgId = msgId;
			body.chrId = chrId;
			mRoom.sendMessage( "PatternChatNotify", body );
		}

		//------------------------------------------------------
		//	ステップ
		//------------------------------------------------------
		/// <summary>
		/// ステップを相手に送る. isHost ならホストだけが送る (ゲストへの指示).
		/// isSync なら相手の受信確認が来るまで送り直し、timeout (ms) までに来なければ部屋を閉じる
		/// </summary>
		public void sendGameStep( int kind, int step, bool isSync, bool isHost, uint timeout )
		{
			// Host-only steps are skipped when this side is the guest.
			if( mIsLost || ( isHost && !mRoom.mIsOwnHost ) ) return;
			WSUserBCData.GameStepNotify body = new WSUserBCData.GameStepNotify();
			body.vsid = mRoom.mMyVsid;
			body.kind = kind;
			body.step = step;
			body.isSync = isSync;
			body.isHost = isHost;
			// An unsynced step is sent once, with no acknowledgment tracking.
			if( !isSync ) {
				mRoom.sendMessage( "GameStepNotify", body );
				return;
			}
			// The send count is the timeout in seconds divided by the interval, truncated: 5000 ms
			// with a 0.5 s interval gives 10. Retrying stops when the partner's receipt for this
			// exact step arrives.
			float interval = mRoom.mRoomInfo.operationInterval;
			mStepRetry[ kind ] = mRoom.retryRegister( interval, (int)( timeout / 1000f / interval ), () => {
				mRoom.sendMessage( "GameStepNotify", body );
				return true;
			}, () => mAckStep[ kind ] == step );
		}

		/// <summary>
		/// 相手も kind の step に着いたか. 部屋を失っていたら後始末して進む
		/// </summary>
		public bool syncCheckStep( int kind, int step )
		{
			// A lost room counts as synced, so the battle never waits on a partner who is gone.
			if( mIsLost || mIsDestroyed || mRoom == null ) {
				clearCoopQuest();
				return true;
			}
			// Needs an exact match, so a partner who has already moved past step also returns
			// false.
			if( mRcvStep[ kind ] != step ) return false;
			mIsOrderGameStep = false;
			return true;
		}

		/// <summary>
		/// ブロックの終わりを送る. 相手のも来ていれば同期済み
		/// </summary>
		public void sendBlockEnd( int block )
		{
			if( mIsLost ) return;
			mBlock = block;
			// Already synced if the partner's block end arrived first.
			mIsSyncBlockEnd = ( mBlock == mRcvBlock );
			WSUserBCData.BlockEndNotify body = new WSUserBCData.BlockEndNotify();
			body.vsid = mRoom.mMyVsid;
			body.block = block;
			mRoom.sendMessageResponse( "BlockEndNotify", body, "RcvBlockEndNotify", mRoom.mRoomInfo.responseTimeout );
		}

		//------------------------------------------------------
		//	コンティニュー
		//------------------------------------------------------
		//	相手の選択を待つ
		public void startSyncContinue()
		{
			mIsContinue = true;
			mContinue = -1;
		}

		//	自分が選ぶ. continueTime のうちに選ぶ
		public void startContinue()
		{
			startSyncContinue();
			mIsContinueLock = false;
			// Without a room the countdown starts at zero, so the first update that runs it picks
			// game over.
			WSCoopBattle.Instance.mContinueOperationTimer = mRoom != null ? mRoom.mRoomInfo.continueTime : 0f;
		}

		public void sendContinue( string continueId, int selected )
		{
			if( mIsContinueLock ) return;
			// Recorded before the solo check, so in solo play syncContinue still returns the
			// choice.
			mContinue = selected;
			if( mIsLost ) return;
			WSUserBCData.ContinueNotify body = new WSUserBCData.ContinueNotify();
			body.vsid = mRoom.mMyVsid;
			body.continueId = continueId;
			body.selected = selected;
			mRoom.sendMessage( "ContinueNotify", body );
		}

		public void lockContinue( bool isLock )
		{
			mIsContinueLock = isLock;
		}

		//	選べなかった: ゲームオーバーに決めて相手にも送る
		public void lockContinueFailed()
		{
			// Sends before locking, because sendContinue ignores calls once locked.
			sendContinue( string.Empty, (int)BattleSystem.eGSTEP.GAME_OVER );
			mIsContinueLock = true;
		}

		/// <summary>
		/// 決まるまでは CONTINUE_WAIT
		/// </summary>
		public BattleSystem.eGSTEP syncContinue()
		{
			// -1 gives CONTINUE_WAIT; any stored choice ends the continue phase and is returned as
			// a battle step.
			if( mContinue < 0 ) return BattleSystem.eGSTEP.CONTINUE_WAIT;
			mIsContinue = false;
			return (BattleSystem.eGSTEP)mContinue;
		}

		//------------------------------------------------------
		//	リタイア
		//------------------------------------------------------
		//	自分がリタイアする: この後の部屋の終わりは相手を失ったことにしない
		public void sendRetire()
		{
			// Set before the solo check so that a later clearCoopQuest skips the partner-lost
			// popup.
			mIsBattleEnd = true;
			if( mIsLost ) return;
			WSUserBCData.RetireNotify body = new WSUserBCData.RetireNotify();
			body.vsid = mRoom.mMyVsid;
			mRoom.sendMessage( "RetireNotify", body );
		}

		//	相手がリタイアした: 知らせて一人プレイに戻る
		public void setRetireWindow()
		{
			if( mIsLost ) return;
			// Popup 2 is shown here, and setting mIsBattleEnd then keeps clearCoopQuest from also
			// showing popup 1.
			SystemBase<TeamCooperationUIController>.Instance.SingleModePopUp( 2 );
			mIsBattleEnd = true;
			clearCoopQuest();
		}

		/// <summary>
		/// 同期をやめて一人プレイに戻る (相手を失った時は知らせる)
		/// </summary>
		public void clearCoopQuest()
		{
			// Runs only once; mIsLost also stops every later send and incoming message.
			if( mIsLost ) return;
			mIsLost = true;
			forceInputEnd();
			if( mRoom != null ) {
				mRoom.detachRoomEvent( mOperate );
				mRoom.detachRoomEvent( mWaiting );
			}
			global::Quest quest = global::Quest.getInstance();
			// The partner-lost popup appears only if co-op was still on and the battle had not
			// already ended.
			if( quest != null && quest.matchingflg ) {
				if( !mIsBattleEnd ) {
					SystemBase<TeamCooperationUIController>.Instance.SingleModePopUp( 1 );
				}
				quest.matchingflg = false;
			}
			if( SystemBase<TeamCooperationUIController>.Instance != null ) {
				SystemBase<TeamCooperationUIController>.Instance.SetActive( false );
			}
			if( WSCoopBattle.Instance != null ) {
				// Clears the loading flag keyed by WSCoopBattle's hash code.
				LoadBase.isLoading( false, WSCoopBattle.Instance.GetHashCode() );
			}
		}
	}
}
