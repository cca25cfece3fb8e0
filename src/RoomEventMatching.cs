/*
 * Runs a two-step matching handshake between room members: first each side's player profile data,
 * then a quest-ready signal. onMessage sends each incoming event to its handler. Outgoing notifies
 * are resent through retry units registered with the room until a matching reply sets the local
 * member's flag. Each notify carries a retry count that the peer echoes, and only a reply with the
 * current count is accepted. mLatencyRoundTrip, counted in update, widens the room's response
 * timeout once the data reply is accepted.
 */
using UnityEngine;

public class RoomEventMatching: IRoomEvent
{	
	/// <summary>
	/// Retry unit for the outgoing user-data notify. It is null until the first send, and the host
	/// clears it in onRoomOut so a new one can start.
	/// </summary>
	public WSRetryUnit		mUserDataRetry;
	/// <summary>
	/// Retry unit for the quest-ready notify. A new one is registered only after the previous one
	/// reports finished.
	/// </summary>
	public WSRetryUnit		mQuestReadyRetry;
	
	//------------------------------------------------------
	CheckStartMenu mUI;
	
	//------------------------------------------------------
	//------------------------------------------------------
	public RoomEventMatching( CheckStartMenu UIObject )
	{
		mUI = UIObject;
	}
	//------------------------------------------------------
	// IRoomEvent implementation
	//------------------------------------------------------
	public Room mRoom	{get;set;}
	/// <summary>
	/// When false, update stops counting latency and onMessage drops every message.
	/// </summary>
	public bool mIsActive	{get;set;}
	/// <summary>
	/// Seconds since the last user-data send. update grows it and the send callback resets it, and
	/// it is read when the matching reply is accepted.
	/// </summary>
	public float mLatencyRoundTrip	{get;set;}
	public bool isMyUserDataReady
	{
		get
		{
			// Without a room or a local member entry, the local side counts as not ready.
			if( mRoom != null )
			{
				Room.RoomMember	self = mRoom.getMyRoomMember();
				if( self != null )
				{
					return self.mIsUserDataReady;
				}
			}
			return false;
		}
	}
	public bool isMyQuestReady
	{
		get
		{
			if( mRoom != null )
			{
				Room.RoomMember	self = mRoom.getMyRoomMember();
				if( self != null )
				{
					return self.mIsReady;
				}
			}
			return false;
		}
	}
	
	public void		init()
	{
		mLatencyRoundTrip = 0.0f;
	}
	
	public void		update()
	{
		if( mIsActive == false )	return;
		
		// Adds frame time in seconds, so after 30 frames at 60 fps this holds about 0.5.
		mLatencyRoundTrip += Time.deltaTime;
	}
	
	public void onRoomCreate()
	{
		mRoom.wsLog("[RoomEventMatching] onRoomCreate");
		mRoom.roomInfoRequest();
		
		// Only a non-host announces itself right away. The host waits for onRoomIn so its messages
		// go out once another member is present.
		if( mRoom.mIsOwnHost == false )
		{
			sendRoomIn();
			sendMatchingUserData();
		}
	}
	//-----------------------------------------------------------------
	//RoomIn이 먼저 온 패킷은 다른 유저가 들어온 것일수도 있으니 Retry로 확실하게 보낸다.
	//-----------------------------------------------------------------
	public void	onRoomIn( Room.RoomMember memberData )
	{
		mRoom.wsLog("[RoomEventMatching] onRoomIn");
		if( mRoom.mIsOwnHost )
		{
			// The host answers each arriving member with its own room-in and user data.
			// sendMatchingUserData returns early if an earlier data retry is still running.
			sendRoomIn();
			sendMatchingUserData();
		}
		
		// 다른 유저가 로그인 했을 경우, 대기 시간을 추가한다.
		if (WSMatchingView.Instance != null)
		{
			// Each join restarts the matching countdown at its full timeout.
			WSMatchingView.Instance.mMatchingTimer = WSMatchingView.MATCHING_TIMEOUT;
		}
	}
	
	public void	onRoomOut( Room.RoomMember memberData )
	{
		if( mUI != null )
		{
			// The host stays in the room and sets its own flags back to not ready, so the
			// handshake can run again with the next member.
			if( mRoom.mIsOwnHost )
			{
				if( mUI.mIsFriendConnect && WSMatchingView.Instance != null )
				{
					WSMatchingView.Instance.mMatchingTimer = WSMatchingView.MATCHING_TIMEOUT;
					WSMatchingView.Instance.mPlayerView[Room.FRIEND_IDX] = null;
				}
				
				Room.RoomMember	self = mRoom.getMyRoomMember();
				self.mIsUserDataReady = false;
				self.mIsReady = false;
				self.mIsReadyOrder = false;
				
				// The dropped retry is ended too, or it would go on sending beside the next one.
				if( mUserDataRetry != null ) mUserDataRetry.mIsFailed = true;
				mUserDataRetry = null;
			}
			else
			{
				// A non-host asks for the room to be destroyed with the member-roomout reason.
				mRoom.requestDestroyRoom( Room.RoomDestroyReason.memberRoomout );
			}
		}
	}
	//-----------------------------------------------------------------
	//-----------------------------------------------------------------
	public void	onRoomDestroy( Room.RoomMember memberData, Room.RoomDestroyReason reason )
	{
		mRoom.wsLog("[RoomEventMatching] onRoomDestroy " + reason.ToString() );
		
		if( mUI != null )
		{
			// With a friend connection, a destroy caused by a member leaving raises the friend
			// room-out order. Any other reason, or any reason without a friend connection, raises
			// the disconnect order.
			if( mUI.mIsFriendConnect )
			{
				if( reason == Room.RoomDestroyReason.memberRoomout )
				{
					mUI.mIsFriendRoomOutOrder	= true;
				}
				else
				{
					mUI.mIsDisconnectOrder = true;
				}
			}
			else
			{
				mUI.mIsDisconnectOrder = true;
			}
		}
	}
	
	public void	onMessage( string eventId, string body )
	{
		if( mIsActive == false ) return;
		// Event ids not listed here fall through and are ignored.
		switch( eventId )
		{
		case	"MatchingUserDataNotify":
			onUserDataNotify( body );
			break;
		case	"RcvMatchingUserDataNotify":
			onRcvUserDataNotify( body );
			break;
		// quest Ready
		case	"QuestReadyNotify":
			onQuestReadyNotify( body );
			break;
		case	"RcvQuestReadyNotify":
			onRcvQuestReadyNotify( body );
			break;
		}
	}
	
	public void	onError( WSNLibClientError error )
	{
		mRoom.wsLog("[RoomEventMatching] onError");
	}
	
	public void	onResponseTimeout( WSNLibResponse responseData )
	{
		mRoom.wsLog("[RoomEventMatching] onResponseTimeOut");
	}
	//------------------------------------------------------
	// Receive Message
	//------------------------------------------------------
	// user data
	void onUserDataNotify( string body )
	{
		mRoom.wsLog("[RoomEventMatching] onUserDataNotify");
		mRoom.wsLog( body );
		
		WSUserBCData.MatchingUserDataNotify data = WSConnect.parseMessage<WSUserBCData.MatchingUserDataNotify>( body );
		if( data != null )
		{
			// Notifies from a vsid that is not in the room are logged and get no reply.
			Room.RoomMember	member = mRoom.getRoomMember( data.vsid );
			if( member != null )
			{
				// 상대 유저 데이터 바인드.
				if( WSMatchingView.Instance != null )
				{
					WSMatchingView.Instance.mPlayerView[Room.FRIEND_IDX] = data;
				}
				member.mIsUserDataReady = true;
				// The reply echoes the sender's retry count and is sent for every notify,
				// duplicates included, so a resend after a lost reply is still answered.
				sendRcvMatchingUserData( data.retryCnt );
			}
			else
			{
				mRoom.wsLog("[RoomEventMatching] not room member : " + data.vsid );
			}
		}
		else
		{
			mRoom.wsLog("[RoomEventMatching] parse Error : " + body );
		}
	}
	
	void onRcvUserDataNotify( string body )
	{
		// Once the local data is confirmed, later replies are ignored, so the timeout below is
		// widened at most once until the flag is cleared again.
		if( isMyUserDataReady ) return;
		
		mRoom.wsLog("[RoomEventMatching] onRcvUserDataNotify");
		mRoom.wsLog( body );
		
		WSUserBCData.RcvMatchingUserDataNotify data = WSConnect.parseMessage<WSUserBCData.RcvMatchingUserDataNotify>( body );
		if( data != null )
		{
			Room.RoomMember	member = mRoom.getMyRoomMember();
			if( member != null )
			{
				// A reply counts only if its echoed count equals the current retry count, so a
				// reply to an earlier attempt is ignored once the count has moved on.
				if( mUserDataRetry != null && mUserDataRetry.mRetryCount == data.retryCnt )
				{
					member.mIsUserDataReady = true;
					// 새로운 타임아웃기간 설정. 설정하려는 타임아웃 기간은 새로운 타임아웃 기간보다 길어서는 안된다.
					uint	newTimeoutDuration = mRoom.mRoomInfo.responseTimeout * 2;
					
					// Example: a responseTimeout of 3000 ms with 0.5 s measured gives 3500, which
					// is under the 6000 cap. With 4 s measured, the sum of 7000 is cut back to
					// 6000.
					mRoom.mRoomInfo.responseTimeout += (uint)(mLatencyRoundTrip*1000.0f);
					
					if( newTimeoutDuration < mRoom.mRoomInfo.responseTimeout )
					{
						mRoom.mRoomInfo.responseTimeout = newTimeoutDuration;
					}
					
					mRoom.wsLog("[RoomEventMatching] LatencyRoundTrip : " + mLatencyRoundTrip.ToString() );
					mRoom.wsLog("[RoomEventMatching] defaultTimeout : " + mRoom.mRoomInfo.responseTimeout.ToString() );
				}
			}
			else
			{
				mRoom.wsLog("[RoomEventMatching] not room member : " + data.vsid );
			}
		}
		else
		{
			mRoom.wsLog("[RoomEventMatching] parse Error : " + body );
		}
	}
	// change scene
	void onQuestReadyNotify( string body )
	{
		mRoom.wsLog("[RoomEventMatching] onQuestReadyNotify");
		WSUserBCData.QuestReadyNotify data = WSConnect.parseMessage<WSUserBCData.QuestReadyNotify>( body );
		if( data != null )
		{
			Room.RoomMember	member = mRoom.getRoomMember( data.vsid );
			if( member != null )
			{
				// Marks the sending member ready and answers with its retry count, repeated
				// notifies included.
				member.mIsReady = true;
				sendRcvQuestReady( data.retryCnt );
			}
			else
			{
				mRoom.wsLog("[RoomEventMatching] not room member : " + data.vsid );
			}
		}
		else
		{
			mRoom.wsLog("[RoomEventMatching] parse Error : " + body );
		}
	}
	
	void onRcvQuestReadyNotify( string body )
	{
		// Replies that arrive after the local member is already ready are skipped.
		if( isMyQuestReady ) return;
		
		mRoom.wsLog("[RoomEventMatching] onRcvQuestReadyNotify");
		WSUserBCData.RcvQuestReadyNotify data = WSConnect.parseMessage<WSUserBCData.RcvQuestReadyNotify>( body );
		if( data != null )
		{
			Room.RoomMember	member = mRoom.getMyRoomMember();
			if( member != null )
			{
				// Uses the same count matching as for user data: only the reply to the current
				// attempt sets the ready flag.
				if( mQuestReadyRetry.mRetryCount == data.retryCnt )
				{
					member.mIsReady = true;
				}
			}
			else
			{
				mRoom.wsLog("[RoomEventMatching] not room member : " + data.vsid );
			}
		}
		else
		{
			mRoom.wsLog("[RoomEventMatching] parse Error : " + body );
		}
	}
	
	//------------------------------------------------------
	// Send Message
	//------------------------------------------------------
	public void sendMatchingUserData()
	{
		// Does nothing while an earlier data retry is unfinished, so only one data retry sends at
		// a time.
		if( mUserDataRetry != null && mUserDataRetry.isFinished == false ) return;
		if( mRoom != null && mUI != null )
		{
			// The interval is the room response timeout converted from milliseconds to seconds, so
			// 3000 becomes 3.0. The first callback builds and sends the notify and returns whether
			// it sent. The second callback ends the retry once the local data is marked ready.
			mUserDataRetry = mRoom.retryRegister( (float)mRoom.mRoomInfo.responseTimeout / 1000.0f, 0, () =>
			{
				if( mRoom != null && mUI != null && mUserDataRetry != null )
				{
					mRoom.wsLog("[RoomEventMatching] sendMatchingUserData");
					PublicStatus status = mUI.status;
					if( status != null )
					{
						WSUserBCData.MatchingUserDataNotify body = new WSUserBCData.MatchingUserDataNotify();
						body.vsid = mRoom.mMyVsid;
						body.gameuserId = ParameterUserProfile.OwnerProfile.gameuserId;
						// Leader
						body.unit1 = new WSUserBCData.ObjUnitView();
						body.unit1.id = status.mInventoryIdLeader;
						body.unit1.level = status.mLevelLeader;
						body.unit1.lCount = status.mLimitBreakLeader;
						body.unit1.awLv = status.mAwakeLevelLeader;
						// Sub
						body.unit2 = new WSUserBCData.ObjUnitView();
						body.unit2.id = status.mInventoryIdSub;
						body.unit2.level = status.mLevelSub;
						body.unit2.lCount = status.mLimitBreakSub;
						body.unit2.awLv = status.mAwakeLevelSub;
						// other
						body.name = status.mUserName;
						body.lsId = status.mLeaderSkillId;
						// status
						body.hp = status.mHpTotal;
						body.attack = status.mAttackTotal;
						body.awRank = status.mAwRank;
						// Carries one more than the current retry count. The peer echoes this
						// value, and onRcvUserDataNotify compares the echo with mRetryCount.
						body.retryCnt = mUserDataRetry.mRetryCount + 1;
						
						mRoom.sendMessage<WSUserBCData.MatchingUserDataNotify>( "MatchingUserDataNotify", body );
						
						// LatencyTimer reset
						mLatencyRoundTrip = 0.0f;
						
						return true;
					}
				}
				// Returning false reports that nothing was sent because the room, screen, retry
				// unit or status was missing.
				return false;
			}, () =>
			{
				return isMyUserDataReady;
			});
		}
	}
	/// <summary>
	/// Answers a data notify once, with no retry unit of its own, echoing the count it received.
	/// </summary>
	public void sendRcvMatchingUserData( int retryCount )
	{
		if( mRoom != null )
		{
			mRoom.wsLog("[RoomEventMatching] sendRcvMatchingUserData");
			WSUserBCData.RcvMatchingUserDataNotify	body = new WSUserBCData.RcvMatchingUserDataNotify();
			body.vsid = mRoom.mMyVsid;
			body.retryCnt = retryCount;
			
			mRoom.sendMessage<WSUserBCData.RcvMatchingUserDataNotify>( "RcvMatchingUserDataNotify", body );
		}
	}
	//-------------------------------
	// 시작할 수 있는지에 대해.
	// change scene
	public void sendQuestReady()
	{
		// As in sendMatchingUserData, a call made while the previous retry is still running is
		// ignored.
		if( mQuestReadyRetry != null && mQuestReadyRetry.isFinished == false ) return;
		
		if( mRoom != null )
		{
			mQuestReadyRetry = mRoom.retryRegister( (float)mRoom.mRoomInfo.responseTimeout / 1000.0f, 0, () =>
			{
				if( mRoom != null && mQuestReadyRetry != null )
				{
					mRoom.wsLog("[RoomEventMatching] sendQuestReady");
					Room.RoomMember	self = mRoom.getMyRoomMember();
					if( self != null )
					{
						// Marks that the local member has ordered the start; it is set again on
						// each resend.
						self.mIsReadyOrder = true;
						WSUserBCData.QuestReadyNotify	body = new WSUserBCData.QuestReadyNotify();
						body.vsid = mRoom.mMyVsid;
						body.retryCnt = mQuestReadyRetry.mRetryCount + 1;
						
						mRoom.sendMessage<WSUserBCData.QuestReadyNotify>( "QuestReadyNotify", body );
						return true;
					}
					else
					{
						mRoom.wsLog("[RoomEventMatching] not my room member data: " + mRoom.mMyVsid );
					}
				}
				// Without a local member entry, nothing is sent and false is returned.
				return false;
			}, () =>
			{
				return isMyQuestReady;
			});
		}
	}
	/// <summary>
	/// Answers a quest-ready notify once, with no retry unit, echoing the count it received.
	/// </summary>
	public void sendRcvQuestReady( int retryCount )
	{
		if( mRoom != null )
		{
			mRoom.wsLog("[RoomEventMatching] sendRcvQuestReady");
			Room.RoomMember	self = mRoom.getMyRoomMember();
			if( self != null )
			{
				WSUserBCData.RcvQuestReadyNotify	body = new WSUserBCData.RcvQuestReadyNotify();
				body.vsid = mRoom.mMyVsid;
				body.retryCnt = retryCount;
				
				mRoom.sendMessage<WSUserBCData.RcvQuestReadyNotify>( "RcvQuestReadyNotify", body );
			}
			else
			{
				mRoom.wsLog("[RoomEventMatching] not my room member data: " + mRoom.mMyVsid );
			}
		}
	}
	
	//-------------------------------
	// 현재 방에 입장했다는 것을 상대에게 알림.
	public void sendRoomIn()
	{
		// Sent once with no retry unit. It carries the local vsid and the room id.
		if( mRoom != null )
		{
			mRoom.wsLog("[RoomEventMatching] sendRoomIn");
			WSUserBCData.RoomInNotify	body = new WSUserBCData.RoomInNotify();
			body.vsid = mRoom.mMyVsid;
			body.roomId = mRoom.mRoomId;
			
			mRoom.sendMessage<WSUserBCData.RoomInNotify>( "RoomInNotify", body );
		}
	}
}
