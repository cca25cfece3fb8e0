// Part of the game-server stand-in (not the real server): the player's own data, read and changed
// with a session: profile (with the counts of the home badges), nickname, game start, owned monsters.
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class UserApis
	{
		/// <summary>Longest nickname accepted (a rule of this stand-in; the real limit is not in the client).</summary>
		public static int MaxNicknameLength = 12;

		public static void Register(ApiTable t)
		{
			t.Add("GetUserData", true, GetUserData);
			t.Add("ChangeNickName", true, ChangeNickName);
			t.Add("InitGame", true, InitGame);
			t.Add("GetInventoryList", true, GetInventoryList);
		}

		/// <summary>Out: the profile (UserProfile members).</summary>
		static ApiReply GetUserData(ApiRequest r)
		{
			return ApiReply.Ok(Profile(r));
		}

		/// <summary>
		/// The profile with the counts the home badges show: presents waiting, missions done (to
		/// collect) and friend requests waiting.
		/// </summary>
		public static JsonObject Profile(ApiRequest r)
		{
			var p = r.Account.Profile.ToJson(r.Account.GameuserId);
			p["presentCount"] = ShopApis.Of(r).Presents.Count;
			p["missionCount"] = ShopApis.Missions(r).Count(m => (int)m["progress"] >= (int)m["goal"]);
			p["friendRequestCount"] = FriendApis.Of(r.Account).Requests.Count;
			return p;
		}

		/// <summary>
		/// In: nickname (send_auto_suffix is accepted and not used). Out: {nickname} as stored.
		/// Refusals (data_status): 121001 empty, 121002 same as now, 121004 too long.
		/// </summary>
		static ApiReply ChangeNickName(ApiRequest r)
		{
			string name = (r.Field("nickname") ?? "").Trim();
			var p = r.Account.Profile;
			if (name.Length == 0) return ApiReply.Refuse(ErrorCodes.nickname_is_empty, new JsonObject { ["nickname"] = p.nickname });
			if (name == p.nickname) return ApiReply.Refuse(ErrorCodes.same_nickname, new JsonObject { ["nickname"] = p.nickname });
			if (name.Length > MaxNicknameLength) return ApiReply.Refuse(ErrorCodes.nickname_is_too_long, new JsonObject { ["nickname"] = p.nickname });
			p.nickname = name;
			return ApiReply.Ok(new JsonObject { ["nickname"] = p.nickname });
		}

		/// <summary>In: inventory_id, the starting character (added once). Marks the account's game as started. Out: the profile.</summary>
		static ApiReply InitGame(ApiRequest r)
		{
			string id = r.Field("inventory_id");
			if (!r.Account.Initialized && !string.IsNullOrEmpty(id)) GachaApis.AddMonster(r.Account, id);
			r.Account.Initialized = true;
			return ApiReply.Ok(r.Account.Profile.ToJson(r.Account.GameuserId));
		}

		/// <summary>Out: the owned monsters keyed by inventory id ({} for a new account).</summary>
		static ApiReply GetInventoryList(ApiRequest r)
		{
			var data = new JsonObject();
			foreach (var kv in r.Account.Inventory) data[kv.Key] = kv.Value.DeepClone();
			return ApiReply.Ok(data);
		}
	}
}
