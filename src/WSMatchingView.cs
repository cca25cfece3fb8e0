/*
 * Runs the network side of the cooperative pre-battle check screen. Start finds the CheckStartMenu
 * by object name. Update pumps the room, counts down the auto-leave timer while the quest is not
 * ready, and connects once as soon as the menu's status holds a host. roomConnect creates the Room
 * with a RoomEventMatching on first use and hands the room back to the menu, and the readiness
 * properties read the room's member flags.
 */
using UnityEngine;
using SMVC.Quest;
using Facebook.MiniJSON;


public class WSMatchingView : SystemBase<WSMatchingView>
{
	/// <summary>
	/// Five minutes, that is 300 seconds.
	/// </summary>
	public const float MATCHING_TIMEOUT = 60*5; //クエスト待機タイマータイムアウト秒
	// UI
	private CheckStartMenu mMatchingView;

	// ルーム
	private Room mRoom;

	// フレンドプレイヤー情報
	public WSUserBCData.MatchingUserDataNotify[] mPlayerView = new WSUserBCData.MatchingUserDataNotify[Room.ROOM_MEMBER_MAX];
	/// <summary>
	/// The friend's entry is the slot at Room.FRIEND_IDX of mPlayerView.
	/// </summary>
	public WSUserBCData.MatchingUserDataNotify friendPlayerViewInfo{ get{ return mPlayerView[Room.FRIEND_IDX]; } }

	// フレンドが接続しているか
	public bool isFriendConnect
	{
		get
		{
			if ( mRoom != null )
			{
				Room.RoomMember friend = mRoom.getRoomMember( Room.FRIEND_IDX );
				// Counts as connected only when the friend member, its view info and the room info
				// all exist.
				if ( friend != null && friendPlayerViewInfo != null && mRoom.mRoomInfo != null )
				{
					return true;
				}
			}
			return false;
		}
	}

	// フレンドの準備ができているか
	public bool isFriendReady
	{
		get
		{
			if ( mRoom != null )
			{
				Room.RoomMember friend = mRoom.getRoomMember( Room.FRIEND_IDX );
				if ( friend != null && friendPlayerViewInfo != null && mRoom.mRoomInfo != null )
				{
					return friend.mIsUserDataReady && friend.mIsReady;
				}
			}
			return false;
		}
	}

	// 自分がクエスト開始を押下したか
	public bool isMyReadyOrder
	{
		get
		{
			if ( mRoom != null )
			{
				Room.RoomMember my = mRoom.getMyRoomMember();
				if ( my != null )
				{
					// Uses mIsReadyOrder, whereas isMyReady uses mIsReady; both also need user
					// data to be ready.
					return my.mIsUserDataReady && my.mIsReadyOrder;
				}
			}
			return false;
		}
	}

	// 自分の準備ができているか
	public bool isMyReady
	{
		get
		{
			if ( mRoom != null )
			{
				Room.RoomMember my = mRoom.getMyRoomMember();
				if ( my != null )
				{
					return my.mIsUserDataReady && my.mIsReady;
				}
			}
			return false;
		}
	}

	// クエスト開始できる状態か
	public bool isQuestReady
	{
		get
		{
			if ( mRoom != null )
			{
				// Both members must be ready; isFriendReady does the friend-side checks.
				return isMyReady && isFriendReady;
			}
			return false;
		}
	}

	// マッチングイベント
	private RoomEventMatching mMatchingEvent;

	// 接続要求したか
	private bool mIsConnectRequest = false;

	// マッチング状態を監視するタイマー
	public float mMatchingTimer;

	void Start()
	{
		Debug.Log("[WSMatchingView]==============================================================");
		Debug.Log("WSMatchingViewStart");
		if ( mMatchingView == null )
		{
			mMatchingView = UnityEngine.GameObject.Find( "UI_layout_coopteam_check" ).GetComponent<CheckStartMenu>();
		}

		mMatchingTimer = MATCHING_TIMEOUT;
	}

	void Update()
	{
		// ルーム処理
		if ( mRoom != null )
		{
			mRoom.update();
		}

		// 規定時間で自動退室
		if ( !isQuestReady )
		{
			// The countdown stops once the quest is ready. After running out, the timer is clamped
			// to zero, so each later frame that is still not ready drops below zero again and
			// repeats the destroy request.
			mMatchingTimer -= UnityEngine.Time.deltaTime;
			if ( mMatchingTimer < 0.0f )
			{
				mMatchingTimer = 0.0f;

				// タイムアウト退室
				if ( mRoom != null )
				{
					mRoom.requestDestroyRoom( Room.RoomDestroyReason.timeout );
				}
			}
		}

		// ホスト接続できているとき
		if ( mMatchingView.status.mHost != null && !mIsConnectRequest )
		{
			// サーバに接続
			roomConnect( mMatchingView.status.mHost, (int)mMatchingView.status.mPort, mMatchingView.status.mServerVersion, mMatchingView.status.mPass, mMatchingView.status.mRoomId );
			// Set after the call so later frames with the host still set do not connect again.
			mIsConnectRequest = true;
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
			mRoom.requestDestroyRoom( Room.RoomDestroyReason.applicationQuit );
		}
		// Cleared so Update stops pumping the room after quitting.
		mRoom = null;
	}

	/// <summary>
	/// ルーム作成依頼
	/// coopmatching\coopmatching.cs参照
	/// </summary>
	public void roomConnect( string host, int port, string serverVersion, string pass, string roomId )
	{
		Debug.Log( "connectRequest " + host + ":" + port + ":" + serverVersion );

		// クライアントを作成
		if ( mRoom == null )
		{
			// The room and event are created only on the first call; later calls reuse them and
			// just repeat the connect request.
			mRoom = new Room( roomId, mMatchingView.status.mUserHost );
			mMatchingEvent = new RoomEventMatching( mMatchingView );
			mRoom.attachRoomEvent( mMatchingEvent, true/*true:保存する。ルームを作るし保存する*/ );
		}

		// ルーム作成要求
		mRoom.roomConnectRequest( host, port, serverVersion, pass );

		// 自動退室のため
		mMatchingView.status.mClient = mRoom;
	}

	/// <summary>
	/// クエスト開始可能を送信
	/// </summary>
	public void sendQuestReady()
	{
		if ( mMatchingEvent != null )
		{
			mMatchingEvent.sendQuestReady();
		}
	}

	public void requestRoomOut()
	{
		if ( mRoom != null )
		{
			mRoom.roomOutRequest( Room.RoomDestroyReason.normal );
		}
	}
}
