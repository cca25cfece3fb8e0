/// <summary>
/// ルームに付けるイベント処理. Room.attachRoomEvent が各イベントに登録する.
/// </summary>
public interface IRoomEvent
{
	Room mRoom	{get;set;}
	bool mIsActive	{get;set;}

	void	init();
	void	update();
	void	onRoomCreate();
	void	onRoomIn( Room.RoomMember memberData );
	void	onRoomOut( Room.RoomMember memberData );
	/// <summary>
	/// Receives the leaving member's data and a Room.RoomDestroyReason value.
	/// </summary>
	void	onRoomDestroy( Room.RoomMember memberData, Room.RoomDestroyReason reason );
	void	onMessage( string eventId, string body );
	void	onError( WSNLibClientError error );
	/// <summary>
	/// Receives the WSNLibResponse tied to the request that timed out.
	/// </summary>
	void	onResponseTimeout( WSNLibResponse responseData );
}
