// Part of the game-server stand-in (not the real server): friends and the Other menu. Friend list,
// requests received (a request waits in the asked player's Requests until accepted or refused) and
// invites per player (empty for a new one), user search by id, serial codes (from
// Data/SerialCode.json; a code is taken once on this server), account transfer IDs, and the quests a
// player cleared (for the story replay).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class FriendApis
	{
		/// <summary>Friends a player can have (a rule of this stand-in).</summary>
		public static int FriendMax = 30;

		// data_status (ApiDataStatus.DataStatus)
		public const int friend_my_data_max = 150001, friend_data_max = 150002, friend_already_frined = 150003,
			friend_already_request = 150004, friend_no_friend_request = 150006, friend_no_friend = 150007, friend_no_data = 150012,
			serial_code_expiration = 250002, serial_code_not_found = 250003, serial_code_userd = 250004, takeover_error = 310000;
		// result_code FRIEND_TARGET_OWN_USER (LoadJsonsNlib_ErrorCode, noAction)
		public const int FRIEND_TARGET_OWN_USER = 159988;

		public sealed class Record
		{
			public readonly List<string> Friends = new List<string>();
			public readonly List<string> Requests = new List<string>();
			public string TakeoverId, TakeoverPassword;
			public long TakeoverLimit;
		}

		static readonly ConditionalWeakTable<UserAccount, Record> records = new ConditionalWeakTable<UserAccount, Record>();
		static readonly ConditionalWeakTable<GameState, HashSet<string>> usedCodes = new ConditionalWeakTable<GameState, HashSet<string>>();

		public static Record Of(UserAccount a) { return records.GetValue(a, k => new Record()); }

		public static void Register(ApiTable t)
		{
			t.Add("GetFriendList", true, r => Users(r, Of(r.Account).Friends));
			t.Add("GetFriendRequestData", true, r => Users(r, Of(r.Account).Requests));
			t.Add("SearchUserFromUid", true, SearchUserFromUid);
			t.Add("RequestFriend", true, RequestFriend);
			t.Add("ReplyRequestFriend", true, ReplyRequestFriend);
			t.Add("FriendRelease", true, FriendRelease);
			t.Add("GetInviteTopData", true, r => ApiReply.Ok(new JsonObject { ["invite_code"] = "GBS" + r.Account.GameuserId, ["invite_count"] = 0 }));
			t.Add("GetSerialCodeList", true, r => ApiReply.Ok(new JsonArray(Campaigns(r).Where(c => (long)c["limit_date"] > Now(r))
				.Select(c => (JsonNode)new JsonObject { ["cp_id"] = (int)c["cp_id"], ["name"] = (string)c["name"], ["limit_date"] = (long)c["limit_date"] }).ToArray())));
			t.Add("SerialCode", true, SerialCode);
			t.Add("StartTakeover", true, r => Takeover(Of(r.Account)));
			t.Add("EndTakeover2", true, EndTakeover2);
			t.Add("GetQuestPlayData", true, r => ApiReply.Ok(new JsonArray(QuestApis.Of(r.Account).Cleared
				.Select(k => (JsonNode)new JsonObject { ["quest_id"] = k, ["is_clear"] = true }).ToArray())));
		}

		static long Now(ApiRequest r) { return new DateTimeOffset(r.State.Clock()).ToUnixTimeSeconds(); }

		/// <summary>What others see of a player: {gameuserId, nickname, level}.</summary>
		static JsonObject Public(UserAccount a)
		{
			return new JsonObject { ["gameuserId"] = a.GameuserId, ["nickname"] = a.Profile.nickname, ["level"] = a.Profile.level };
		}

		static ApiReply Users(ApiRequest r, List<string> ids)
		{
			return ApiReply.Ok(new JsonArray(ids.Select(r.State.Find).Where(a => a != null).Select(a => (JsonNode)Public(a)).ToArray()));
		}

		/// <summary>
		/// In: uid (a gameuser_id). Out: the user's public profile. Refusal: 150012 no such user;
		/// result_code 159988 for the player's own id.
		/// </summary>
		static ApiReply SearchUserFromUid(ApiRequest r)
		{
			var a = r.State.Find((r.Field("uid") ?? "").Trim());
			return a == null ? ApiReply.Refuse(friend_no_data) : a == r.Account ? ApiReply.Error(FRIEND_TARGET_OWN_USER) : ApiReply.Ok(Public(a));
		}

		/// <summary>
		/// In: uid. The request waits in that player's Requests. Out: {}. Refusals: 150012 no such user,
		/// 150003 already friends, 150004 already requested, 150001 / 150002 my / their list full;
		/// result_code 159988 for the player's own id.
		/// </summary>
		static ApiReply RequestFriend(ApiRequest r)
		{
			var a = r.State.Find(r.Field("uid") ?? "");
			if (a == r.Account) return ApiReply.Error(FRIEND_TARGET_OWN_USER);
			if (a == null) return ApiReply.Refuse(friend_no_data);
			Record mine = Of(r.Account), theirs = Of(a);
			if (mine.Friends.Contains(a.GameuserId)) return ApiReply.Refuse(friend_already_frined);
			if (theirs.Requests.Contains(r.Account.GameuserId)) return ApiReply.Refuse(friend_already_request);
			int full = Full(mine, theirs);
			if (full != 0) return ApiReply.Refuse(full);
			theirs.Requests.Add(r.Account.GameuserId);
			return ApiReply.Ok(new JsonObject());
		}

		static int Full(Record mine, Record theirs)
		{
			return mine.Friends.Count >= FriendMax ? friend_my_data_max : theirs.Friends.Count >= FriendMax ? friend_data_max : 0;
		}

		/// <summary>
		/// In: uid (who asked), accept (1 accept, 0 refuse). The request goes; accepted, each is in the
		/// other's Friends. Out: {}. Refusals: 150006 no such request, 150001 / 150002 my / their list
		/// full (the request stays).
		/// </summary>
		static ApiReply ReplyRequestFriend(ApiRequest r)
		{
			string uid = r.Field("uid") ?? "";
			var a = r.State.Find(uid);
			Record mine = Of(r.Account);
			if (a == null || !mine.Requests.Contains(uid)) return ApiReply.Refuse(friend_no_friend_request);
			if (r.Int("accept") == 1) {
				Record theirs = Of(a);
				int full = Full(mine, theirs);
				if (full != 0) return ApiReply.Refuse(full);
				mine.Friends.Add(uid);
				theirs.Friends.Add(r.Account.GameuserId);
				theirs.Requests.Remove(r.Account.GameuserId);
			}
			mine.Requests.Remove(uid);
			return ApiReply.Ok(new JsonObject());
		}

		/// <summary>In: uid. Each leaves the other's Friends. Out: {}. Refusal: 150007 not a friend.</summary>
		static ApiReply FriendRelease(ApiRequest r)
		{
			string uid = r.Field("uid") ?? "";
			var a = r.State.Find(uid);
			if (a == null || !Of(r.Account).Friends.Remove(uid)) return ApiReply.Refuse(friend_no_friend);
			Of(a).Friends.Remove(r.Account.GameuserId);
			return ApiReply.Ok(new JsonObject());
		}

		/// <summary>Data/SerialCode.json: [{cp_id, name, limit_date, codes: [..], present: {category, item_id, num, message}}].</summary>
		static IEnumerable<JsonObject> Campaigns(ApiRequest r) { return Files.ReadJson(r.Server, "SerialCode", true).AsArray().OfType<JsonObject>(); }

		/// <summary>
		/// In: cp_id, serial_code. The campaign's present goes to the player's box. Out: {}.
		/// Refusals: 250002 campaign over, 250003 no such code, 250004 code already taken.
		/// </summary>
		static ApiReply SerialCode(ApiRequest r)
		{
			string code = (r.Field("serial_code") ?? "").Trim().ToUpperInvariant();
			var cp = Campaigns(r).FirstOrDefault(c => (int)c["cp_id"] == r.Int("cp_id") && c["codes"].AsArray().Any(x => (string)x == code));
			if (cp == null) return ApiReply.Refuse(serial_code_not_found);
			if ((long)cp["limit_date"] <= Now(r)) return ApiReply.Refuse(serial_code_expiration);
			if (!usedCodes.GetValue(r.State, k => new HashSet<string>()).Add(code)) return ApiReply.Refuse(serial_code_userd);
			ShopApis.AddPresent(ShopApis.Of(r), (JsonObject)cp["present"].DeepClone());
			return ApiReply.Ok(new JsonObject());
		}

		static ApiReply Takeover(Record rec)
		{
			return ApiReply.Ok(new JsonObject { ["takeover_id"] = rec.TakeoverId ?? "", ["limit_date"] = rec.TakeoverLimit });
		}

		/// <summary>
		/// In: password (4 to 16 characters). Issues a new transfer ID, valid 30 days. Out: {takeover_id, limit_date}.
		/// Refusal: 310000 bad password.
		/// </summary>
		static ApiReply EndTakeover2(ApiRequest r)
		{
			string password = r.Field("password") ?? "";
			if (password.Length < 4 || password.Length > 16) return ApiReply.Refuse(takeover_error);
			var rec = Of(r.Account);
			rec.TakeoverId = Convert.ToHexString(RandomNumberGenerator.GetBytes(5));
			rec.TakeoverPassword = password;
			rec.TakeoverLimit = Now(r) + 30 * 24 * 3600;
			return Takeover(rec);
		}
	}
}
