using System;
using System.Collections.Generic;
using SMVC.Quest;
using UnityEngine;
using Xunit;

/// <summary>
/// Coop: two clients in one test, as two Rooms of the game joined on the room server stand-in (the
/// engine stand-in holds one scene, so the two share the scene's WSMatchingView and BattleSystem).
/// </summary>
public class CoopTests : IDisposable
{
	readonly GameServer.Server server = new GameServer.Server(Application.dataPath);
	readonly List<Room> rooms = new List<Room>();
	// what each side received: eventId -> bodies
	readonly Dictionary<Room, RoomEventMatching> matching = new Dictionary<Room, RoomEventMatching>();
	readonly Dictionary<Room, List<KeyValuePair<string, string>>> got = new Dictionary<Room, List<KeyValuePair<string, string>>>();

	public CoopTests()
	{
		server.Rooms.RespTimeout = 3;
		server.Rooms.OpInterval = 0.1;
		server.Start();
		EngineLoop.Scene0 = null;
		EngineLoop.PlayScene0();
		ParameterUserProfile.SetOwnerProfile(new UserProfile { gameuserId = "100001" });
		new GameObject("view").AddComponent<WSMatchingView>().enabled = false;
	}

	public void Dispose()
	{
		foreach (Room r in rooms) r.requestDestroyRoom(Room.RoomDestroyReason.applicationQuit);
		server.Stop();
		EngineLoop.PlayScene0();
	}

	void Pump(Func<bool> condition, string what)
	{
		Assert.True(EngineLoop.RunUntil(() => { foreach (Room r in rooms.ToArray()) r.update(); return condition(); }, 10f), "not reached: " + what);
	}

	T Last<T>(Room r, string eventId) where T : class
	{
		T found = null;
		foreach (var m in got[r]) if (m.Key == eventId) found = WSConnect.parseMessage<T>(m.Value);
		return found;
	}

	CheckStartMenu Menu(string name, int leader)
	{
		var go = new GameObject("UI_" + name);
		var menu = go.AddComponent<CheckStartMenu>();
		menu.enabled = false;
		menu.status.mUserName = name;
		menu.status.mInventoryIdLeader = leader;
		menu.status.mLevelLeader = 5;
		return menu;
	}

	Room Open(CheckStartMenu menu, bool host)
	{
		var room = new Room("room1", host);
		var ev = new RoomEventMatching(menu);
		room.attachRoomEvent(ev, true);
		matching[room] = ev;
		got[room] = new List<KeyValuePair<string, string>>();
		room.onMessage += (id, body) => got[room].Add(new KeyValuePair<string, string>(id, body));
		room.roomConnectRequest("127.0.0.1", server.WsPort, "1", "p1");
		menu.status.mClient = room;
		rooms.Add(room);
		Pump(() => room.getMyRoomMember() != null && server.Rooms.Members("p1").Count == rooms.Count, "connected");
		return room;
	}

	/// <summary>Host opens, guest joins; both cards have crossed and been acknowledged.</summary>
	void Match(out Room host, out Room guest, out CheckStartMenu hostMenu, out CheckStartMenu guestMenu)
	{
		server.Rooms.SetRoomId("p1", "room1");
		hostMenu = Menu("host", 1);
		guestMenu = Menu("guest", 2);
		host = Open(hostMenu, true);
		guest = Open(guestMenu, false);
		Room h = host, g = guest;
		Pump(() => h.getRoomMember(1) != null && g.getRoomMember(1) != null
			&& h.getMyRoomMember().mIsUserDataReady && h.getRoomMember(1).mIsUserDataReady
			&& g.getMyRoomMember().mIsUserDataReady && g.getRoomMember(1).mIsUserDataReady, "cards exchanged");
	}

	[Fact]
	public void HostAndGuestExchangeCardsThenBothGetReady()
	{
		Room host, guest;
		CheckStartMenu hostMenu, guestMenu;
		Match(out host, out guest, out hostMenu, out guestMenu);

		Assert.True(host.getMyRoomMember().mIsHost);
		Assert.False(host.getRoomMember(1).mIsHost);
		Assert.Equal(guest.mMyVsid, host.getRoomMember(1).mVsid);
		Assert.Equal(host.mMyVsid, guest.getRoomMember(1).mVsid);
		var hostCard = Last<WSUserBCData.MatchingUserDataNotify>(guest, "MatchingUserDataNotify");
		var guestCard = Last<WSUserBCData.MatchingUserDataNotify>(host, "MatchingUserDataNotify");
		Assert.Equal("host", hostCard.name);
		Assert.Equal(1, hostCard.unit1.id);
		Assert.Equal("guest", guestCard.name);
		Assert.Equal(2, guestCard.unit1.id);
		Assert.Equal(guest.mMyVsid, guestCard.vsid);
		// the room's settings came (3 s), stretched by the measured round trip to at most twice that
		Assert.InRange(host.mRoomInfo.responseTimeout, 3000u, 6000u);
		Assert.Equal(0.1f, host.mRoomInfo.operationInterval, 3);

		matching[host].sendQuestReady();
		Assert.False(host.getMyRoomMember().mIsReady);
		matching[guest].sendQuestReady();
		Pump(() => host.getMyRoomMember().mIsReady && host.getRoomMember(1).mIsReady
			&& guest.getMyRoomMember().mIsReady && guest.getRoomMember(1).mIsReady, "both ready");
		Assert.True(host.getMyRoomMember().mIsReadyOrder);
	}
}
