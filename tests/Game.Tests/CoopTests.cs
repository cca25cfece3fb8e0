using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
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
	readonly Dictionary<Room, RoomEventMatching> matching = new Dictionary<Room, RoomEventMatching>();
	// what each side received: (eventId, body)
	readonly Dictionary<Room, List<KeyValuePair<string, string>>> got = new Dictionary<Room, List<KeyValuePair<string, string>>>();

	public CoopTests()
	{
		server.Rooms.RespTimeout = 3;
		server.Rooms.OpInterval = 0.1;
		server.Start();
		EngineLoop.Scene0 = null;
		EngineLoop.PlayScene0();
		ParameterUserProfile.SetOwnerProfile(new UserProfile { gameuserId = "100001" });
		ISettingGetter<JsonData, MstMonster>.Set(Data("MstMonster"));
		ISettingGetter<JsonData, MstLimitBreakMaterial>.Set(Data("MstLimitBreakMaterial"));
		new GameObject("view").AddComponent<WSMatchingView>().enabled = false;
	}

	static JsonData Data(string name)
	{
		return JsonMapper.ToObject(File.ReadAllText(Path.Combine(Application.dataPath, "Data", name + ".json")));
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

	/// <summary>A player's card as setMyStatus fills it from the name and the main deck's cards (userInventoryId → TrnMonster).</summary>
	CheckStartMenu Menu(string name, string cards)
	{
		var go = new GameObject("UI_" + name);
		var menu = go.AddComponent<CheckStartMenu>();
		menu.enabled = false;
		ParameterUserProfile.OwnerProfile.nickname = name;
		JsonData trn = JsonMapper.ToObject(cards);
		ISettingGetter<JsonData_LobbyMonster, TrnMonster>.Set(trn);
		ISettingGetter<JsonData_GetDeckDataAll, DeckData>.Set(JsonMapper.ToObject("[{\"deckId\":1,\"isMain\":true,\"userInventoryIds\":[\"" + string.Join("\",\"", trn.Keys) + "\"]}]"));
		go.SendMessage("setMyStatus");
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
		// the host: one card (1, twice limit-broken, awakened); the guest: two (2, then 1)
		hostMenu = Menu("host", "{\"10\":{\"inventoryId\":\"1\",\"level\":1,\"limitBreak\":2,\"awakeRank\":1,\"awakeLevel\":3}}");
		guestMenu = Menu("guest", "{\"20\":{\"inventoryId\":\"2\",\"level\":1},\"21\":{\"inventoryId\":\"1\",\"level\":1}}");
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
		// HP and attack: MstMonster's level 1 values, plus 10 % (MstLimitBreakMaterial) of max_hp1/max_atk1 a limit break
		Assert.Equal(1000 + 600, hostCard.hp);
		Assert.Equal(800 + 480, hostCard.attack);
		Assert.Equal(2, hostCard.unit1.lCount);
		Assert.Equal(3, hostCard.unit1.awLv);
		Assert.Equal(1, hostCard.awRank);
		Assert.Equal("ls_1", hostCard.lsId);
		Assert.Equal(0, hostCard.unit2.id);
		Assert.Equal("guest", guestCard.name);
		Assert.Equal(2, guestCard.unit1.id);
		Assert.Equal(1, guestCard.unit2.id);
		Assert.Equal(1000 + 1000, guestCard.hp);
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

	[Fact]
	public void AimLaunchSkillBreakAndChatCrossOnTheOperatorsTurnAndTheTurnPasses()
	{
		Room host, guest;
		CheckStartMenu hostMenu, guestMenu;
		Match(out host, out guest, out hostMenu, out guestMenu);
		var field = new GameObject("field");
		var battle = field.AddComponent<BattleSystem>();
		field.AddComponent<WSCoopBattle>().enabled = false;
		var chars = new AppCharacter[4];
		for (int i = 0; i < 4; i++) {
			chars[i] = new GameObject("chr" + i).AddComponent<AppCharacter>();
			chars[i].mUseSPSkillCountMax = 3;
			battle.AddPlList1(chars[i]);
		}
		for (int i = 0; i < 2; i++) battle.AddEmList(new GameObject("em" + i).AddComponent<AppCharacter>());
		Pump(() => battle.MainStep == BattleSystem.eMSTEP.INPUT_WAIT, "input wait");
		battle.ReqPause(true);

		var hostB = (RoomEventBattleCommon)host.attachRoomEvent(new RoomEventBattleCommon(), true);
		var guestB = (RoomEventBattleCommon)guest.attachRoomEvent(new RoomEventBattleCommon(), true);
		hostB.startInput();
		guestB.startInput();
		// the first character is the host's: the host operates, the guest watches
		Assert.True(hostB.mIsMyTurn && hostB.mIsOperate);
		Assert.False(guestB.mIsMyTurn || guestB.mIsOperate);
		Assert.True(hostB.isMyChara(2) && guestB.isMyChara(1) && guestB.isMyChara(3));

		// aim: the operator streams its DragDir and time left; the watcher takes them
		battle.DragDir = new Vector3(1, 0, 0);
		Pump(() => Last<WSUserBCData.OperateDataNotify>(guest, "OperateDataNotify") != null, "aim");
		var aim = Last<WSUserBCData.OperateDataNotify>(guest, "OperateDataNotify");
		Assert.Equal(1.0, aim.dir.x, 3);
		Assert.Equal(host.mMyVsid, aim.vsid);
		Assert.InRange(aim.time, 0.0, 20.0);
		Assert.Null(Last<WSUserBCData.OperateDataNotify>(host, "OperateDataNotify"));

		// launch: the watcher turns the same character and shoots it
		hostB.sendLaunch(new WSUserBCData.ObjVec3(0.6, 0, 0.8));
		Assert.False(hostB.mIsOperate);
		Pump(() => battle.MainStep == BattleSystem.eMSTEP.PLAYER_ATTACK, "launch replayed");
		Assert.Equal(0.8f, chars[0].GetDir().z, 3);
		Assert.Equal(0.6f, battle.DragDir.x, 3);

		// the shot defeats one enemy and the next character's turn begins: each side's start of input
		// (WSCoopBattle.startInput) makes the guest the operator and the host the watcher
		battle.ReqPause(false);
		Pump(() => battle.mPlChr1Index == 1 && battle.MainStep == BattleSystem.eMSTEP.INPUT_WAIT, "next turn");
		battle.ReqPause(true);
		Assert.Single(battle.EmList);
		hostB.startInput();
		guestB.startInput();
		Assert.True(guestB.mIsMyTurn && guestB.mIsOperate);
		Assert.False(hostB.mIsMyTurn || hostB.mIsOperate);

		// the host's launch on the guest's turn is not sent; the guest's reaches the host, which shoots the guest's character
		hostB.sendLaunch(new WSUserBCData.ObjVec3(1, 0, 0));
		guestB.sendLaunch(new WSUserBCData.ObjVec3(0, 0, 1));
		Pump(() => battle.MainStep == BattleSystem.eMSTEP.PLAYER_ATTACK, "guest's launch replayed");
		Assert.Equal(guest.mMyVsid, Last<WSUserBCData.LaunchNotify>(host, "LaunchNotify").vsid);
		Assert.Equal(1f, chars[1].GetDir().z, 3);
		Assert.Single(got[guest], m => m.Key == "LaunchNotify");

		// skill: the watcher's copy of that character uses it though it is not charged
		chars[1].mUseSPSkillCount = 2;
		guestB.sendSkillUse(1);
		Pump(() => chars[1].mUseSPSkillCount == 3, "skill replayed");

		// break impact: the watcher's battle goes to the break shot demo
		guestB.sendBreakImpact();
		Pump(() => Last<WSUserBCData.BreakImpactNotify>(host, "BreakImpactNotify") != null, "break impact");
		battle.ReqPause(false);
		Pump(() => battle.MainStep == BattleSystem.eMSTEP.BREAKSHOT_DEMO_WAIT, "break demo");
		battle.ReqPause(true);

		// preset chat: the partner's chat gets the phrase and the sender's slot (its Awake logs that
		// QuestMainMenu's messages are not there; the chat fields are what the battle event sets)
		var chat = new GameObject("chat").AddComponent<WSMatchingBattleUI>();
		chat.enabled = false;
		hostB.sendPatternChat(2, 1);
		Pump(() => chat.RequestMsg, "chat");
		Assert.Equal(2, chat.Resp_Msg_Id);
		Assert.Equal(1, chat.Resp_Chara_Id);

		// steps: each waits for the other
		hostB.sendGameStep(0, (int)BattleSystem.eGSTEP.NEXT_BLOCK, true, false, 3000);
		Assert.False(hostB.syncCheckStep(0, (int)BattleSystem.eGSTEP.NEXT_BLOCK));
		guestB.sendGameStep(0, (int)BattleSystem.eGSTEP.NEXT_BLOCK, true, false, 3000);
		Pump(() => hostB.syncCheckStep(0, (int)BattleSystem.eGSTEP.NEXT_BLOCK) && guestB.syncCheckStep(0, (int)BattleSystem.eGSTEP.NEXT_BLOCK), "step synced");

		// the guest's connection drops: the host's room closes as the partner's leaving, and the host plays alone
		Room.RoomDestroyReason reason = Room.RoomDestroyReason.normal;
		host.onRoomDestroy += (m, r) => reason = r;
		guest.requestDestroyRoom(Room.RoomDestroyReason.applicationQuit);
		Pump(() => host.mRoomState == Room.RoomState.RoomOut, "host room closed");
		Assert.Equal(Room.RoomDestroyReason.memberRoomout, reason);
		Assert.True(hostB.isMyChara(1));
		Assert.True(hostB.syncCheckStep(0, (int)BattleSystem.eGSTEP.GAME_OVER));
	}

	[Fact]
	public void HostLeavingClosesTheGuestsRoomWithItsReason()
	{
		Room host, guest;
		CheckStartMenu hostMenu, guestMenu;
		Match(out host, out guest, out hostMenu, out guestMenu);
		hostMenu.mIsFriendConnect = guestMenu.mIsFriendConnect = true;	// as CheckStartMenu.Update mirrors it
		Room.RoomDestroyReason reason = Room.RoomDestroyReason.normal;
		guest.onRoomDestroy += (m, r) => reason = r;

		host.requestDestroyRoom(Room.RoomDestroyReason.applicationQuit);
		Pump(() => guest.mRoomState == Room.RoomState.RoomOut, "guest room closed");
		Assert.Equal(Room.RoomDestroyReason.memberRoomout, reason);
		Assert.True(guestMenu.mIsFriendRoomOutOrder);
		Assert.False(guestMenu.mIsDisconnectOrder);
		Assert.True(hostMenu.mIsDisconnectOrder);
		Pump(() => server.Rooms.Members("p1").Count == 0, "both gone");
	}

	[Fact]
	public void GuestLeavingKeepsTheHostsRoomOpenForAnother()
	{
		Room host, guest;
		CheckStartMenu hostMenu, guestMenu;
		Match(out host, out guest, out hostMenu, out guestMenu);
		hostMenu.mIsFriendConnect = true;
		WSMatchingView.Instance.mMatchingTimer = 10f;

		guest.roomOutRequest(Room.RoomDestroyReason.normal);
		Pump(() => host.getRoomMember(1) == null && guest.mRoomState == Room.RoomState.RoomOut, "guest left");
		Assert.Equal(Room.RoomState.RoomIn, host.mRoomState);
		Assert.False(host.getMyRoomMember().mIsUserDataReady);
		Assert.Null(WSMatchingView.Instance.mPlayerView[1]);
		Assert.Equal(300f, WSMatchingView.Instance.mMatchingTimer);
		Assert.False(hostMenu.mIsDisconnectOrder || hostMenu.mIsFriendRoomOutOrder);
		Assert.Single(server.Rooms.Members("p1"));
	}

	[Fact]
	public void AReplyInBeforeItsCheckWasAddedStillClearsIt()
	{
		var ws = new WSNLibWrapper<WebSocketSharpDriver, WSNLibMessageParserJson>();
		ws.connect(new WSNLibConnectURL("127.0.0.1", server.WsPort, "1", "p2", false));
		Assert.True(EngineLoop.RunUntil(() => ws.isConnected, 10f));
		ws.sendMessage("", "RoomInfo");
		System.Threading.Thread.Sleep(300);	// on loopback the reply can be in before the sender adds its check
		ws.addResponseCheck("RoomInfoResp", "RoomInfo", 100);
		Assert.Single(ws.flushMessageQueue());
		System.Threading.Thread.Sleep(200);
		Assert.Empty(ws.flushErrorQueue());
		ws.close();
	}
}
