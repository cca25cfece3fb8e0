/*
 * Bridges the battle flow to the cooperative room connection. Start takes the room already held by
 * Quest, attaches a RoomEventBattleCommon and records whether this side is host. After that,
 * almost every public method forwards to that event and does nothing while it is missing. Update
 * pumps the room each frame. A step sync sends one integer tagged with a SyncStepType, and the
 * matching sync methods are then checked for the peer's reply. When no room or event exists,
 * syncCheckStep and syncBlockEnd tidy up through clearCoopBattle and let the battle move on alone.
 */
using SMVC.Quest;


public class WSCoopBattle : SystemBase<WSCoopBattle>
{
	/// <summary>
	/// Tag sent with each synced step, so one send call and one check call cover three kinds of
	/// step; the values are cast to int, so both sides must agree on the order of these members.
	/// </summary>
	public enum SyncStepType
	{
		GAME_STEP,	// ゲームの大まかな流れ BattleSystem.eGSTEP
		MAIN_STEP,	// BattleSystemのステップ PList.cs BattleSystem.eMSTEP
		BREAK_DEMO_STEP, // ブレイクショットの演出
	}

	// ルーム
	private Room mRoom;

	// 操作、チャット処理のタイマー
	public float mOperationTimer;
	public float mContinueOperationTimer;

	// 入力フラグ
	public bool mIsInputFlg;

	/// <summary>
	/// These flags read through to the battle event and report false until Start has attached it.
	/// </summary>
	public bool mIsMyTurn { get { return (mBattleCommonEvent != null) ? mBattleCommonEvent.mIsMyTurn : false; } }
	public bool mIsOperate { get { return (mBattleCommonEvent != null) ? mBattleCommonEvent.mIsOperate : false; } }
	public bool mIsContinue { get { return (mBattleCommonEvent != null) ? mBattleCommonEvent.mIsContinue : false; } }

	public bool mIsHost { get { return (mRoom != null) ? mRoom.mIsOwnHost : false; } }

	public bool mIsOrderGameStep { get { return (mBattleCommonEvent != null) ? mBattleCommonEvent.mIsOrderGameStep : false; } }

	// バトルイベント
	private RoomEventBattleCommon mBattleCommonEvent;

	// 次ブロックに進んだかどうか
	private int mLastBlock = -1;

	private void Start()
	{
		// The room comes from Quest rather than being created here, so it must exist before this
		// component starts; the event is attached with true, the same flag WSMatchingView passes
		// when it attaches its matching event.
		mRoom = Quest.getInstance().wsClient;
		mBattleCommonEvent = (RoomEventBattleCommon)mRoom.attachRoomEvent( new RoomEventBattleCommon(), true );

		// WSMatchingBattleUI.SetUp waits while playerType is None, so this assignment is what lets
		// the chat UI finish setting up.
		if ( mRoom.mIsOwnHost )
		{
			WSMatchingBattleUI.playerType = WSMatchingBattleUI.PlayerType.Host;
		}
		else
		{
			WSMatchingBattleUI.playerType = WSMatchingBattleUI.PlayerType.Guest;
		}
	}

	private void Update()
	{
		if ( mRoom != null )
		{
			// The room is driven once per frame from here while one is held.
			mRoom.update();
		}
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if ( mRoom != null )
		{
			mRoom.mClientPause = pauseStatus;
		}
	}

	//--------------------------------------------------------------
	/// <summary>
	/// home_btn、快速設定アプリケーションタスクキル(果たして発火するのか・・・)
	/// </summary>
	//--------------------------------------------------------------
	private void OnApplicationFocus(bool focusStatus)
	{
	}

	//--------------------------------------------------------------
	/// <summary>
	/// タスクキル
	/// </summary>
	//--------------------------------------------------------------
	private void OnApplicationQuit()
	{
		if ( mRoom != null )
		{
			// Quitting asks the room to close with the applicationQuit reason before the
			// disconnect is logged.
			mRoom.requestDestroyRoom( Room.RoomDestroyReason.applicationQuit );
		}
		AppLogger.Write(LoaderSetting.LoggerType.WS_NETWORK, "disconnectByTaskKill");
	}

	//--------------------------------------------------------------
	/// <summary>
	/// 指定したキャラクターが自分のキャラか
	/// </summary>
	//--------------------------------------------------------------
	public bool isMyChara( int chrIdx )
	{
		// Ownership is unknown while no event is attached, so false is returned.
		return (mBattleCommonEvent != null) ? mBattleCommonEvent.isMyChara( chrIdx ) : false;
	}

	// 操作開始、終了
	public void startInput()
	{
		if ( mBattleCommonEvent != null )
		{
			// The input flag and the cooperation UI are set only when an event exists, whereas
			// endInput clears both unconditionally.
			mBattleCommonEvent.startInput();
			mIsInputFlg = true;
			SystemBase<TeamCooperationUIController>.Instance.SetActive( true );
		}
	}

	public void endInput()
	{
		mIsInputFlg = false;

		SystemBase<TeamCooperationUIController>.Instance.SetActive( false );
	}

	/// <summary>
	/// コンティニュー同期開始
	/// </summary>
	public void startSyncContinue()
	{
		if ( mBattleCommonEvent != null )
		{
			mBattleCommonEvent.startSyncContinue();
		}
	}

	//--------------------------------------------------------------
	/// <summary>
	/// コンティニュー判定開始
	/// </summary>
	//--------------------------------------------------------------
	public void startContinue()
	{
		if ( mBattleCommonEvent != null )
		{
			mBattleCommonEvent.startContinue();
		}
	}

	//--------------------------------------------------------------
	/// <summary>
	/// コンティニューの選択結果を送信する
	/// </summary>
	/// <param name="continueId">Continue id.</param>
	/// <param name="selected">Selected.</param>
	//--------------------------------------------------------------
	public void sendContinue( string continueId, BattleSystem.eGSTEP selected )
	{
		if ( mBattleCommonEvent != null )
		{
			// The chosen step goes over the wire as its integer value.
			mBattleCommonEvent.sendContinue( continueId, (int)selected );
		}
	}

	/// <summary>
	/// コンティニューコマンドをロックする
	/// </summary>
	/// <param name="isLock"></param>
	public void lockContinue( bool isLock ) 
	{
		if ( mBattleCommonEvent != null )
		{
			mBattleCommonEvent.lockContinue( isLock );
		}
	}
	/// <summary>
	/// コンティニューコマンドを失敗に代入
	/// </summary>
	public void lockContinueFailed() 
	{
		if ( mBattleCommonEvent != null )
		{
			mBattleCommonEvent.lockContinueFailed();
		}
	}

	/// <summary>
	/// ゲームステップのルームコマンドを送信
	/// </summary>
	/// <param name="step">ゲームステップ</param>
	/// <param name="isSync">交互送受信の際の受信確認フラグ</param>
	/// <param name="isHost">ホスト側のみ次へ進む処理</param>
	public void sendGameStep( BattleSystem.eGSTEP step, bool isSync, bool isHost )
	{
		if ( mRoom != null )
		{
			// The three-argument form takes the room's configured responseTimeout; with no room
			// nothing is sent.
			sendGameStep( step, isSync, isHost, mRoom.mRoomInfo.responseTimeout );
		}
	}

	/// <summary>
	/// ゲームステップのルームコマンドを送信
	/// </summary>
	/// <param name="step">ゲームステップ</param>
	/// <param name="isSync">交互送受信の際の受信確認フラグ</param>
	/// <param name="isHost">ホスト側のみ次へ進む処理</param>
	public void sendGameStep( BattleSystem.eGSTEP step, bool isSync, bool isHost, uint timeout )
	{
		if ( mBattleCommonEvent != null )
		{
			// GAME_STEP tags the value as a BattleSystem.eGSTEP; sendMainStep and
			// sendBreakDemoStep use this same event call with their own tag.
			mBattleCommonEvent.sendGameStep( (int)SyncStepType.GAME_STEP, (int)step, isSync, isHost, timeout );
		}
	}

	/// <summary>
	/// メインステップのルームコマンドを送信
	/// </summary>
	/// <param name="step">メインステップ＝BattleSystemのmActStep</param>
	/// <param name="isSync">交互送受信の際の受信確認フラグ</param>
	/// <param name="isHost">ホスト側のみ次へ進む処理</param>
	public void sendMainStep( BattleSystem.eMSTEP step, bool isSync, bool isHost )
	{
		if ( mRoom != null )
		{
			sendMainStep( step, isSync, isHost, mRoom.mRoomInfo.responseTimeout );
		}
	}

	/// <summary>
	/// メインステップのルームコマンドを送信
	/// </summary>
	/// <param name="step">メインステップ＝BattleSystemのmActStep</param>
	/// <param name="isSync">交互送受信の際の受信確認フラグ</param>
	/// <param name="isHost">ホスト側のみ次へ進む処理</param>
	public void sendMainStep( BattleSystem.eMSTEP step, bool isSync, bool isHost, uint timeout )
	{
		if ( mBattleCommonEvent != null )
		{
			mBattleCommonEvent.sendGameStep( (int)SyncStepType.MAIN_STEP, (int)step, isSync, isHost, timeout );
		}
	}

	/// <summary>
	/// ブレイクショットのデモ終了を送信
	/// </summary>
	/// <param name="step">待ちステップ</param>
	/// <param name="isSync">交互送受信の際の受信確認フラグ</param>
	/// <param name="isHost">ホスト側のみ次へ進む処理</param>
	public void sendBreakDemoStep(BattleSystem.eBreakShotDemoWait step, bool isSync, bool isHost)
	{
		if (mRoom != null)
		{
			sendBreakDemoStep(step, isSync, isHost, mRoom.mRoomInfo.responseTimeout);
		}
	}

	public void sendBreakDemoStep(BattleSystem.eBreakShotDemoWait step, bool isSync, bool isHost, uint timeout)
	{
		if (mBattleCommonEvent != null)
		{
			mBattleCommonEvent.sendGameStep((int)SyncStepType.BREAK_DEMO_STEP, (int)step, isSync, isHost, timeout);
		}
	}

	/// <summary>
	/// ブロックエンドコマンドを送信
	/// </summary>
	/// <param name="block">次のブロック</param>
	public void sendBlockEnd( int block )
	{
		// Duplicate calls for the same block are dropped: mLastBlock starts at -1, so
		// sendBlockEnd(2) sends once and a second sendBlockEnd(2) does nothing until another block
		// number is passed. mLastBlock is updated even with no event, so that block is not sent
		// later either.
		if ( mLastBlock != block )
		{
			mLastBlock = block;
			if ( mBattleCommonEvent != null )
			{
				mBattleCommonEvent.sendBlockEnd( block );
			}
		}
	}

	/// <summary>
	/// リタイアコマンド送信
	/// </summary>
	public void sendRetire()
	{
		if ( mBattleCommonEvent != null )
		{
			mBattleCommonEvent.sendRetire();
		}
	}

	/// <summary>
	/// 発射コマンド送信
	/// </summary>
	/// <param name="dir"></param>
	public void sendLaunch( UnityEngine.Vector3 dir )
	{
		if ( mBattleCommonEvent != null )
		{
			// The Vector3 is copied into the network vector type component by component.
			mBattleCommonEvent.sendLaunch( new WSUserBCData.ObjVec3( dir.x, dir.y, dir.z ) );
		}
	}

	/// <summary>
	/// スキル使用コマンド送信
	/// </summary>
	/// <param name="chr"></param>
	public void sendSkillUse( AppCharacter chr )
	{
		if ( mBattleCommonEvent != null )
		{
			// The character is sent as its index in PlList1, found with ==, so both sides must
			// hold that list in the same order; a character not in the list sends nothing.
			int chrCnt = SystemBase<BattleSystem>.Instance.PlList1.Count;
			for ( int i = 0; i < chrCnt; ++i )
			{
				if ( SystemBase<BattleSystem>.Instance.PlList1[ i ] == chr )
				{
					mBattleCommonEvent.sendSkillUse( i );
					break;
				}
			}
		}
	}

	/// <summary>
	/// ブレイクショットの起こし終了コマンド送信
	/// </summary>
	public void sendBreakImpact(){
		if (mBattleCommonEvent != null) {
			mBattleCommonEvent.sendBreakImpact ();
		}
	}

	/// <summary>
	/// チャットコマンド送信
	/// </summary>
	/// <param name="msgId">Message identifier.</param>
	public void sendPatternChat( int msgId , int chrId )
	{
		if ( mBattleCommonEvent != null )
		{
			// WSMatchingBattleUI calls this when a phrase is chosen, passing its phrase number and
			// speaker number.
			mBattleCommonEvent.sendPatternChat( msgId , chrId );
		}
	}

	/// <summary>
	/// ルーム退室リクエスト
	/// </summary>
	public void requestRoomOut()
	{
		if ( mRoom != null )
		{
			mRoom.roomOutRequest( Room.RoomDestroyReason.normal );
		}
	}

	/// <summary>
	/// クエスト終了
	/// </summary>
	public void endQuest()
	{
		if ( mBattleCommonEvent != null )
		{
			// syncBlockEnd checks this flag first and then reports NEXT_BLOCK.
			mBattleCommonEvent.mIsBattleEnd = true;
		}
	}

	/// <summary>
	/// パターン同期確認
	/// 次へ進む段階でタイムアウトしていれば進まない
	/// </summary>
	/// <param name="type">XXX_STEP</param>
	/// <param name="step">BattleSystem.eXXXSTEPの値</param>
	/// <returns></returns>
	public bool syncCheckStep( SyncStepType type, int step )
	{
		if ( mBattleCommonEvent != null && mRoom != null )
		{
			return mBattleCommonEvent.syncCheckStep( (int)type, step );
		}

		//	ルームがない場合は後始末して進む
		clearCoopBattle();
		// Without a room or event the battle continues alone: clearCoopBattle tidies up and true
		// is returned so the caller does not wait.
		return true;
	}

	/// <summary>
	/// コンティニューの同期確認
	/// </summary>
	/// <returns>同期中はCONTINUE_WAIT。同期完了時は受信した値</returns>
	public BattleSystem.eGSTEP syncContinue()
	{
		if ( mBattleCommonEvent != null && mRoom != null )
		{
			return mBattleCommonEvent.syncContinue();
		}

		//	ルームがない場合は後始末
		clearCoopBattle();
		// With no room, CONTINUE_WAIT is returned after clearCoopBattle, the same value the event
		// gives while still syncing.
		return BattleSystem.eGSTEP.CONTINUE_WAIT;
	}

	/// <summary>
	/// ブロック終了同期確認
	/// </summary>
	/// <returns></returns>
	public BattleSystem.eGSTEP syncBlockEnd()
	{
		if ( mBattleCommonEvent != null && mRoom != null )
		{
			// Once endQuest has set mIsBattleEnd, every call goes to the next block without
			// consuming mIsSyncBlockEnd.
			if ( mBattleCommonEvent.mIsBattleEnd )
			{
				mRoom.removeResponseTimeoutCheck( "BlockEndNotify" );
				mRoom.removeResponseTimeoutCheck( "RcvBlockEndNotify" );
				SystemBase<BattleSystem>.Instance.BClearFClr();	// ターン開始時処理クリア
				SystemBase<BattleSystem>.Instance.BClearConditionFClr();	// コンディションフラグのフレームクリア
				return BattleSystem.eGSTEP.NEXT_BLOCK;
			}
			// 全滅、制限時間終了、クリア、リタイアを送信 
			if ( mBattleCommonEvent.mIsSyncBlockEnd )     // ブロック終了処理
			{      
				// The received block-end flag is consumed so the next block needs a fresh
				// notification; both response timeout checks are dropped and BattleSystem's
				// per-turn and condition frame flags are cleared before moving on.
				mBattleCommonEvent.mIsSyncBlockEnd = false;
				mRoom.removeResponseTimeoutCheck( "BlockEndNotify" );
				mRoom.removeResponseTimeoutCheck( "RcvBlockEndNotify" );
				SystemBase<BattleSystem>.Instance.BClearFClr();	// ターン開始時処理クリア
				SystemBase<BattleSystem>.Instance.BClearConditionFClr();	// コンディションフラグのフレームクリア
				return BattleSystem.eGSTEP.NEXT_BLOCK;
			}
			// MAIN means no block end has been agreed yet.
			return BattleSystem.eGSTEP.MAIN;
		}

		//	ルームがない場合は後始末して次のブロックに進む
		clearCoopBattle();
		SystemBase<BattleSystem>.Instance.BClearFClr();	// ターン開始時処理クリア
		SystemBase<BattleSystem>.Instance.BClearConditionFClr();	// コンディションフラグのフレームクリア
		// Without a room, the same flag clearing is done here and the battle proceeds to the next
		// block.
		return BattleSystem.eGSTEP.NEXT_BLOCK;
	}

	/// <summary>
	/// 入力終了時
	/// </summary>
	public void forceInputEnd()
	{
		// Local input and the cooperation UI are shut first, then the event is told.
		endInput();
		if ( mBattleCommonEvent != null )
		{
			mBattleCommonEvent.forceInputEnd();
		}
	}

	/// <summary>
	/// 入力中断
	/// </summary>
	/// <param name="isPause"></param>
	public void pauseInput( bool isPause )
	{
		if ( mBattleCommonEvent != null )
		{
			mBattleCommonEvent.pauseInput( isPause );
			// The cooperation UI is hidden for either value of isPause; startInput is what shows
			// it again.
			SystemBase<TeamCooperationUIController>.Instance.SetActive( false );
		}
	}

	/// <summary>
	/// チャットUI切り替え
	/// </summary>
	public void switchChatUI()
	{
		if ( mBattleCommonEvent != null )
		{
			mBattleCommonEvent.switchChatUI();
		}
	}

	/// <summary>
	/// リソース回収、戻り処理
	/// </summary>
	public void clearCoopBattle()
	{
		if (mBattleCommonEvent != null)
		{
			mBattleCommonEvent.clearCoopQuest();
		}
		else
		{
			// With no event, the single-mode popup appears only while matchingflg is set, and
			// clearing the flag keeps repeated calls from showing it again; the UI is then hidden
			// and the loading state keyed by this object's hash code is turned off.
			if (Quest.getInstance().matchingflg)
			{
				SystemBase<TeamCooperationUIController>.Instance.SingleModePopUp(1);
				Quest.getInstance().matchingflg = false;
			}
			SystemBase<TeamCooperationUIController>.Instance.SetActive(false);
			LoadBase.isLoading(false, this.GetHashCode());
		}
	}

	public void setRetireWindow()
	{
		if ( mBattleCommonEvent != null )
		{
			mBattleCommonEvent.setRetireWindow();
		}
	}
	/// <summary>
	/// Unlike requestRoomOut, this asks for the room to be destroyed; both use the normal reason.
	/// </summary>
	public void requestDestroyRoom()
	{
		if ( mRoom != null )
		{
			mRoom.requestDestroyRoom( Room.RoomDestroyReason.normal );
		}
	}
}
