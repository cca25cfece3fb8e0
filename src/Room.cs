/*
 * Tracks a two-member room on top of the WSConnect socket connection, keyed by each member's vsid.
 * roomConnectRequest connects and waits; the connect callback moves the room to RoomIn and
 * registers the local member, and the RoomInNotify and RoomOutNotify messages add or remove the
 * other member. A RoomOutResp, a disconnect or a response timeout all end in destroyRoom, which
 * raises onRoomDestroy, drops the member and event lists and disconnects. Attached IRoomEvent
 * objects are wired into both the room's events and the base connection's events. mMemberList and
 * mMemberIdxList must be kept in step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using RALNORA_Network;

public class Room : WSConnect
{
	//	ê≠ãµíËêî
	private const uint							ROOMOUT_RESPONSE_TIMEOUT		= 2000;		//	çXêVüÀíËéû

	/// <summary>
	/// Sizes mMemberIdxList and caps addRoomMember, so valid slot indices are 0 and 1.
	/// </summary>
	public const int							ROOM_MEMBER_MAX					= 2;		//  ç≈ëÂÉÅÉìÉoÅ[êî
	public const int							FRIEND_IDX						= 1;

	/// <summary>
	/// Slot i holds the vsid of the member whose mIdx is i, or null when empty; initRoom nulls
	/// every slot.
	/// </summary>
	public string[]								mMemberIdxList					= new string[ROOM_MEMBER_MAX];		//    âÑëÃÉÅÉìÉoÅ[ì¸èáÉäÉXÉg

	#region enum
	//---------------------------------------------------
	//	enum
	public enum RoomState {
		/// <summary>
		/// Initial state, and the state after destroyRoom; destroyRoom only raises onRoomDestroy
		/// when the state is anything else.
		/// </summary>
		RoomOut,
		RoomIn,
		/// <summary>
		/// Set by roomOutRequest and kept until RoomOutResp, a disconnect or a timeout destroys the
		/// room.
		/// </summary>
		WaitRespRoomOut,
		/// <summary>
		/// Set by roomConnectRequest until onRoomConnect switches it to RoomIn.
		/// </summary>
		WaitRespRoomIn,
	}

	/// <summary>
	/// Sent as an int in the RoomOut message, so values follow declaration order (normal is 0,
	/// memberRoomout is 1, and so on); reordering changes what is sent.
	/// </summary>
	public enum RoomDestroyReason {
		normal,					//ê≥èÌèI
		memberRoomout,			//ä‘Ç©ÇÁRoomÇÃòpñ≥Ç∆íºê⁄åãÇ—ÇÕÇªÇÍÇºÇÍà·Ç§ÇÃÇ≈.
		disconnect,
		instanceDestroy,
		timeout,
		applicationQuit,
	}
	#endregion
	#region Delegate/Event

	public delegate void roomCreateEventHandler();
	public event roomCreateEventHandler		onRoomCreate;

	public delegate void roomInEventHandler( RoomMember memberData );
	public event roomInEventHandler			onRoomIn;

	public delegate void roomOutEventHandler( RoomMember memberData );
	public event roomOutEventHandler		onRoomOut;

	/// <summary>
	/// When the vsid is not in the member list, handlers get a new blank RoomMember (empty mVsid,
	/// mIdx -1).
	/// </summary>
	public delegate void roomDestroyEventHandler( RoomMember memberData, RoomDestroyReason reason );
	public event roomDestroyEventHandler	onRoomDestroy;

	public delegate void roomUpdateEventHandler();
	public event roomUpdateEventHandler		onRoomUpdate;
	#endregion

	//---------------------------------------------------
	//	class

	//	Xv
	public class RoomInfo {
		/// <summary>
		/// Defaults stay in force until a RoomInfoResp for this room id overwrites every field.
		/// </summary>
		public float				operationTime		= 20f;		//  âìçÏêßå¿éûä‘
		public float				operationInterval	= 0.5f;		//  âìçÏÇÃä‘äu
		public float				continueTime		= 30f;		//  åpë±îªíË
		/// <summary>
		/// Filled from the response's respTimeout times 1000, so a value of 10 becomes 10000.
		/// </summary>
		public uint					responseTimeout		= 10000;	//  É|Å[ÉäÉìÉOÉåÉXÉ|ÉìÉXÇÃ^CAE^ê§å¿éûä‘
		public string				location			= "";
	}

	//	ÉÅÉìÉoÅ[î[ÇﬂÇÈCX^X
	public class RoomMember {
		/// <summary>
		/// For the local member this copies mIsOwnHost; for the other member it is the inverse.
		/// </summary>
		public bool					mIsHost				= false;	    //   z¢îªíË
		public bool					mIsUserDataReady	= false;		//    UserDataÇóLå¯Ç…î±µÃÉZÇIÝ
		public bool					mIsReadyOrder		= false;		//    èÄîıï\¶ÇµçsÇ¢
		public bool					mIsReady			= false;		//    èÄîıÉtf OÅ[
		public string				mVsid				= "";			//    ÉÅÉìÉo[ÇÃVSID
		/// <summary>
		/// Stays -1 until addRoomMember gives it the member count at insertion.
		/// </summary>
		public int					mIdx				= -1;			//    XbgÉCfbNX
	}
	//---------------------------------------------------

	//	ÉÅÉìÉoÅ[éÊìæ
	public RoomMember getRoomMember( string vsid ) {
		// Dictionary.ContainsKey throws on a null key, so the vsid is checked first; the list is
		// null after destroyRoom, and that case also returns null.
		if( vsid != null && mMemberList != null ) {
			if( mMemberList.ContainsKey( vsid ) ) {
				return mMemberList[ vsid ];
			}
		}
		return null;
	}
	public RoomMember getRoomMember( int idx ) {
		// An out-of-range index gives null, and so does an empty slot, because the null vsid falls
		// through the check above.
		if( idx >= 0 && idx < ROOM_MEMBER_MAX ) {
			return getRoomMember( mMemberIdxList[ idx ] );
		}
		return null;
	}
	public RoomMember getMyRoomMember() {
		return getRoomMember( mMyVsid );
		
	}
	
	//---------------------------------------------------
	
	//	ÉÇÉìÉoÅ[êî
	public int mRoomMemberNum	{ get { return (mMemberList == null ? 0 : mMemberList.Count); } }

	//	ÉãÅ[ÉÄèÛë‘
	public RoomState				mRoomState;

	public string					mRoomId					= string.Empty;	//  ÉãÅ[ÉÄID(í«Ç¢âûÇ¶Çµ]¸Nó")
	public RoomInfo					mRoomInfo;										//  Xv
	public Dictionary< string, RoomMember > mMemberList;							//  ÉÅÉìÉoÅ[î[Ç [ Ç©ÇÁ RoomMMemberêÊìæ 
	protected List< IRoomEvent >	mEventList;										//	âìçÏƒƒ“ƒgîz

	public bool					mIsOwnHost			= false;						//	z¢è«òa

	/// <summary>
	/// Needs both the room state and the base connection state, so a live socket in WaitRespRoomIn
	/// still counts as not in the room.
	/// </summary>
	public bool					mIsRoomIn {
		get {
			//âìçÏÉçÉbÉNèÛë‘
			if( mRoomState == RoomState.RoomIn && mConnectState == ConnectState.Connect ) {
				return true;
			}
			return false;
		}
	}


	//---------------------------------------------------
	//	method
	public Room( string roomId, bool isHost ) {
		// initRoom subscribes four handlers with +=, so each further call adds them again and they
		// then run more than once.
		this.initRoom( roomId, isHost );
	}

	~Room() {
	}

	public override void update() {
		base.update();
		// Attached IRoomEvent update methods are subscribed here, so they run once per update
		// call, after base.update.
		if( this.onRoomUpdate != null )
			this.onRoomUpdate();

	}
	//	ÉãÅ[ÉÄèâä˙âª
	public void initRoom( string roomId, bool isHost ) {
		this.mRoomId		= roomId;
		this.mRoomState		= RoomState.RoomOut;
		this.mRoomInfo		= new RoomInfo();
		this.mMemberList	= new Dictionary< string, RoomMember >();
		this.mIsOwnHost		= isHost;

		this.mEventList		= new List< IRoomEvent >();

		for( int i = 0; i < ROOM_MEMBER_MAX; i++ ) {
			this.mMemberIdxList[ i ] = null;
		}
		this.onMessage			+= onRoomMessage;
		this.onConnect			+= onRoomConnect;
		this.onDisconnect		+= onRoomDisconnect;
		this.onResponseTimeout	+= onRoomResponseTimeout;
	}
	//  ÉãÅ[ÉÄÉZÉbÉgÉAÉbÉvÉäÉNÉGÉXÉg
	public void roomConnectRequest( string host, int port, string serverVersion, string pass ) {
		this.connect( host, port, serverVersion, pass );
		// Stays WaitRespRoomIn until onRoomConnect sets RoomIn.
		this.mRoomState	= RoomState.WaitRespRoomIn;
	}
	//  ÉãÅ[ÉÄÉAÉEÉgÉäÉNÉGÉXÉg
	public void roomOutRequest( RoomDestroyReason reason ) {
		this.wsLog( "[Room] roomOutRequest" );
		WSUserBCData.RoomOut data	= new WSUserBCData.RoomOut();
		data.reason					= ( int )reason;
		// A RoomOutResp leads to destroyRoom with reason normal; if the base raises
		// onResponseTimeout instead, the room is destroyed with reason timeout.
		this.sendMessageResponse< WSUserBCData.RoomOut >( "RoomOut", data, "RoomOutResp", ROOMOUT_RESPONSE_TIMEOUT );
		this.mRoomState				= RoomState.WaitRespRoomOut;
	}
	//  Xv
	public void roomInfoRequest() {
		this.wsLog( "[Room] roomInfoRequest" );
		
		// The request body is empty; the reply is applied by roomInfo.
		this.sendMessageResponse( "RoomInfo", string.Empty, "RoomInfoResp", ROOMOUT_RESPONSE_TIMEOUT );
	}

	//	ûuõ
	public void onRoomMessage( string eventId, string message ) {
		// Unknown event ids are ignored here; attached IRoomEvents still see every message through
		// onMessage.
		switch( eventId ) {

			//	ê⁄ë±í ím
		case "RoomInNotify":
			this.roomIn( message );
			break;
			
			//	ê⁄ë±âêÿím
		case "RoomOutNotify":
			this.roomOut( message );
			break;
			
			//	é©ï™ÇÃRoomOutResp
		case "RoomOutResp":
			this.destroyRoom( Room.RoomDestroyReason.normal, this.mMyVsid );
			break;

		case "RoomInfoResp":
			this.roomInfo( message );
			break;			
		}
	}
	//   ê⁄ë±í ím
	private void roomIn( string body ) {
		WSUserBCData.RoomInNotify data	= parseMessage< WSUserBCData.RoomInNotify >( body );
		if( data != null ) {
			// The local member is added in onRoomConnect, so a notification about the local vsid
			// is skipped.
			if( data.vsid != this.mMyVsid ) {
				// Fails when the room is already full or the vsid is already listed.
				if( this.addRoomMember( data.vsid ) == false ) {
					this.wsLog( "[ERROR] Room In Failed(" + data.vsid + ")" );
				}
			}
		}
	}
	//   ê⁄ë±âêÿím
	private void roomOut( string body ) {

		WSUserBCData.RoomOutNotify data	= parseMessage< WSUserBCData.RoomOutNotify >( body );
		if( data != null ) {
			if( data.vsid != this.mMyVsid ) {
				// Raised before removal so handlers can still read the member; they get null if
				// the vsid is unknown.
				if( this.onRoomOut != null ) {
					this.onRoomOut( this.getRoomMember( data.vsid ) );
				}
				this.removeRoomMember( data.vsid );
			}
		}
	}
	//   Xvî≠Ü
	private void roomInfo( string body ) {
		wsLog( "[Room] onRoomInfo : " + body );	
		WSUserBCData.RoomInfoResp data	= parseMessage< WSUserBCData.RoomInfoResp >( body );
		if( data != null ) {
			// Replies about a different room id are ignored.
			if( this.mRoomId == data.roomId ) {
				this.mRoomInfo.operationTime	= (float)data.opMaxTime;
				this.mRoomInfo.operationInterval= (float)data.opInterval;
				this.mRoomInfo.continueTime		= (float)data.continueTime;
				this.mRoomInfo.responseTimeout	= (uint)(data.respTimeout * 1000);
				this.mRoomInfo.location			= data.location;
			}
		}
	}

	//   ê⁄ë±
	private void onRoomConnect( string myVsid ) {
		this.mRoomState	= RoomState.RoomIn;
		// The local member is normally first, so it takes slot 0 and raises onRoomCreate.
		this.addRoomMember( myVsid );
	}

	//   êÿífê⁄ë±
	private void onRoomDisconnect( string myVsid ) {
		// Uses mMyVsid rather than the argument.
		this.destroyRoom( RoomDestroyReason.disconnect, this.mMyVsid );
	}

	//   ÉåÉXÉ|ÉìÉXÉ^ÉCÉÄÉAÉEÉg
	private void onRoomResponseTimeout( WSNLibResponse responseData ) {
		this.wsLog( "[Room] onRoomResponseTimeout : " + responseData.eventId );
		this.destroyRoom( RoomDestroyReason.timeout, this.mMyVsid );
	}

	//   ÉäÉXÉgìoò^
	private bool addRoomMember( string vsid ) {
		// The capacity check runs before the duplicate check, so a repeated vsid in a full room
		// logs the over-capacity error.
		if( this.mMemberList.Count >= ROOM_MEMBER_MAX ) {
			wsLog( "[Room] ERROR : Room Member Over(" + vsid + ") : " + this.mMemberList.Count );
			//è¡Ç∑î≤ÇØÇÈÇ©å˚ÇﬂÇƒÇ±Ç⁄Ç≥Ç»Ç¢Ç ÇΩÇËÇæÇ©Ç·
			return false;
		}

		RoomMember memData	= this.getRoomMember( vsid );
		if( memData == null ) {
			memData		= new RoomMember();
			memData.mVsid		= vsid;
			// Takes the count before insertion: the local member gets 0 and the next member gets
			// 1.
			memData.mIdx		= this.mRoomMemberNum;					//   ì¸èáÇÕâÑëÃïséÊìæèáÇ≈ä«óù
			// Example: with mIsOwnHost true, the local member is host and the other member is not.
			memData.mIsHost		= ( vsid == this.mMyVsid ? this.mIsOwnHost : !this.mIsOwnHost );
			this.mMemberList.Add( vsid, memData );
			this.mMemberIdxList[ memData.mIdx ]	= vsid;
			if( vsid == this.mMyVsid ) {
				this.wsLog( "[ROOM] Room Start : " + vsid );
				if( this.onRoomCreate != null ) {
					this.onRoomCreate();
				}
			}
			else {
				this.wsLog( "[ROOM] Room In : " + vsid );
				if( this.onRoomIn != null ) {
					this.onRoomIn( memData );
				}
			}
		}
		else {
			wsLog( "[ERROR] Room In Member Already Exists(" + vsid + ")" );
			return false;
		}
		return true;
	}
	//   ãØèÊéÊÇËèú
	private void removeRoomMember( string vsid ) {
		RoomMember memData	= this.getRoomMember( vsid );
		if( memData != null ) {
			//   ÉÅÉìÉoÅ[É\[fOÅ[^Çà¯Ç´îjä¸èàóù
			this.wsLog( "[ROOM] Room Out : " + vsid );
			// The stored mIdx finds the slot to clear before the dictionary entry goes.
			this.mMemberIdxList[ memData.mIdx ]	= null;
			this.mMemberList.Remove( vsid );
		}
	}
	//   é©ï™ì‡Ç≈î≠ÇµÇΩROOMóòífópÇÇÕÇ∂ÇﬂÇÈèàóùÇÃÉeÉXÉgópÇÕ.
	public void requestDestroyRoom( RoomDestroyReason reason ) {
		//	Dictionaryè¡éøïsópÇëŒè∫Ç∑ÇÈ.
		this.destroyRoom( reason, this.mMyVsid );
	}

	//   ãØèÊîjä¸
	private void destroyRoom( RoomDestroyReason reason, string vsid ) {
		//  ÉãÅ[ÉÄîjä¸í ím
		if( this.mRoomState != RoomState.RoomOut ) {
			// Once the state is RoomOut a second call raises nothing, so if disconnect below leads
			// back here, only the cleanup repeats and the null checks make it harmless.
			this.wsLog( "[ROOM] Room Destroy reason : (" + reason.ToString() + ") id : " + vsid );
			if( this.onRoomDestroy != null ) {
				// Looked up before the member list is cleared below.
				RoomMember memData	= this.getRoomMember( vsid );
				if( memData != null ) {
					this.onRoomDestroy( memData, reason );
				}
				else {
					wsLog( "[ERROR] Room Out Invalid Member(" + vsid + ")" );
					this.onRoomDestroy( new RoomMember(), reason );
				}
			}
		}
		
		// After this, getRoomMember returns null and mRoomMemberNum returns 0.
		if( this.mMemberList != null ) {
			this.mMemberList.Clear();
			this.mMemberList	= null;
		}
		if( this.mEventList != null ) {
			// Handlers are unsubscribed first: with the event list null, attachRoomEvent,
			// detachRoomEvent and clearRoomEvent all do nothing.
			this.clearRoomEvent();
			this.mEventList		= null;
		}

		// Set before disconnect so any re-entry sees RoomOut.
		this.mRoomState		= RoomState.RoomOut;
		this.disconnect();
	}

	//   âìçÏã@î\Çí«â¡
	public IRoomEvent attachRoomEvent( IRoomEvent roomEvent, bool isClearEvent ) {
		// After destroyRoom the list is null, so nothing is wired, but the argument is still
		// returned.
		if( this.mEventList != null ) {
			this.wsLog( "[Room] attachRoomEvent" );
			if( isClearEvent == true ) {
				// Detaches every earlier event before wiring the new one.
				this.clearRoomEvent();
			}
		
			if( roomEvent != null ) {
				roomEvent.mRoom		= this;
				roomEvent.mIsActive	= true;
				this.onRoomCreate				+= roomEvent.onRoomCreate;
				this.onRoomIn					+= roomEvent.onRoomIn;
				this.onRoomOut					+= roomEvent.onRoomOut;
				this.onRoomDestroy				+= roomEvent.onRoomDestroy;
				this.onRoomUpdate				+= roomEvent.update;
				this.onMessage					+= roomEvent.onMessage;
				this.onError					+= roomEvent.onError;
				this.onResponseTimeout			+= roomEvent.onResponseTimeout;
				this.mEventList.Add( roomEvent );
				// Called after wiring, so init can already use mRoom and will receive events it
				// triggers.
				roomEvent.init();			//  ã@î\èâä˙âª
			}
		}
		return roomEvent;
	}

	//   âìçÏã@î\Çí«â¡
	public IRoomEvent attachRoomEvent( IRoomEvent roomEvent ) {
		// Keeps events that are already attached.
		return this.attachRoomEvent( roomEvent, false );
	}

	//   âìçÏã@î\ÇäOÇ∑
	public void detachRoomEvent( IRoomEvent roomEvent ) {
		if( this.mEventList != null ) {
			this.wsLog( "[Room] detachRoomEvent" );
			if( roomEvent != null ) {
				this.onRoomCreate				-= roomEvent.onRoomCreate;
				this.onRoomIn					-= roomEvent.onRoomIn;
				this.onRoomOut					-= roomEvent.onRoomOut;
				this.onRoomDestroy				-= roomEvent.onRoomDestroy;
				this.onRoomUpdate				-= roomEvent.update;
				this.onMessage					-= roomEvent.onMessage;
				this.onError					-= roomEvent.onError;
				this.onResponseTimeout			-= roomEvent.onResponseTimeout;
				roomEvent.mRoom	= null;
				// Marks the event as no longer attached; the room reference is cleared on the line
				// above.
				roomEvent.mIsActive	= false;
				this.mEventList.Remove( roomEvent );
			}
		}
	}

	//   âìçÏã@î\ÇÇ∑Ç◊Çƒâèú
	public void clearRoomEvent() {
		if( this.mEventList != null ) {
			this.wsLog( "[Room] clearRoomEvent" );
			// Only unsubscribes inside the loop and empties the list afterwards, since changing a
			// List during foreach throws.
			foreach( IRoomEvent roomEvent in this.mEventList ) {
				this.onRoomCreate						-= roomEvent.onRoomCreate;
				this.onRoomIn							-= roomEvent.onRoomIn;
				this.onRoomOut							-= roomEvent.onRoomOut;
				this.onRoomDestroy						-= roomEvent.onRoomDestroy;
				this.onRoomUpdate						-= roomEvent.update;
				this.onMessage							-= roomEvent.onMessage;
				this.onError							-= roomEvent.onError;
				this.onResponseTimeout					-= roomEvent.onResponseTimeout;
				roomEvent.mRoom			= null;
				roomEvent.mIsActive	= false;
			}
			this.mEventList.Clear();
		}
	}

}
