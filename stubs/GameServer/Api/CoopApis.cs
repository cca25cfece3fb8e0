// Part of the game-server stand-in (not the real server): coop matching. A player opens a matching for
// a quest (StartMatching: a room pass and room id, tied to the room server by SetRoomId); others list
// the open matchings of a quest (GetMatchingList) and join one (JoinMatching). A matching is open
// while its host is alone in the room. The room server's address is the client's (GetApiEndpoint).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class CoopApis
	{
		public const string ServerVersion = "1";
		// data_status (ApiDataStatus.DataStatus)
		public const int matching_no_room_list = 300002, matching_room_join_error = 300003;

		public sealed class Matching { public uint Id; public string Pass, RoomId, QuestKey, HostVsid; public UserAccount Host; }

		static readonly ConditionalWeakTable<GameState, List<Matching>> matchings = new ConditionalWeakTable<GameState, List<Matching>>();
		static uint nextId = 1;

		public static void Register(ApiTable t)
		{
			t.Add("StartMatching", true, StartMatching);
			t.Add("GetMatchingList", true, GetMatchingList);
			t.Add("JoinMatching", true, JoinMatching);
		}

		static List<Matching> Of(ApiRequest r) { return matchings.GetValue(r.State, k => new List<Matching>()); }

		static string QuestKey(ApiRequest r) { return QuestApis.Key(r.Int("map_id"), r.Int("part_id"), r.Int("quest_id")); }

		/// <summary>Open: the host (the room's first member) is alone in the room.</summary>
		static bool Open(ApiRequest r, Matching m)
		{
			var members = r.Server.Rooms.Members(m.Pass);
			if (m.HostVsid == null && members.Count == 1) m.HostVsid = members[0];
			return members.Count == 1 && members[0] == m.HostVsid;
		}

		static JsonObject Info(Matching m)
		{
			return new JsonObject { ["matchingId"] = m.Id, ["gameuserId"] = m.Host.GameuserId, ["serverVersion"] = ServerVersion, ["pass"] = m.Pass, ["roomId"] = m.RoomId };
		}

		/// <summary>In: map_id, part_id, quest_id. Out: {matchingId, gameuserId, serverVersion, pass, roomId}.</summary>
		static ApiReply StartMatching(ApiRequest r)
		{
			var m = new Matching { Id = nextId++, Pass = Guid.NewGuid().ToString("N"), QuestKey = QuestKey(r), Host = r.Account };
			m.RoomId = "room" + m.Id;
			r.Server.Rooms.SetRoomId(m.Pass, m.RoomId);
			Of(r).Add(m);
			return ApiReply.Ok(Info(m));
		}

		/// <summary>In: map_id, part_id, quest_id. Out: [Info] of the quest's open matchings of others. Refusal: 300002 none.</summary>
		static ApiReply GetMatchingList(ApiRequest r)
		{
			var list = new JsonArray();
			foreach (var m in Of(r))
				if (m.QuestKey == QuestKey(r) && m.Host != r.Account && Open(r, m)) list.Add(Info(m));
			return list.Count == 0 ? ApiReply.Refuse(matching_no_room_list) : ApiReply.Ok(list);
		}

		/// <summary>In: matching_id. Out: Info. Refusal: 300003 no such open matching of another player.</summary>
		static ApiReply JoinMatching(ApiRequest r)
		{
			var m = Of(r).Find(x => x.Id == (uint)r.Int("matching_id"));
			if (m == null || m.Host == r.Account || !Open(r, m)) return ApiReply.Refuse(matching_room_join_error);
			return ApiReply.Ok(Info(m));
		}
	}
}
