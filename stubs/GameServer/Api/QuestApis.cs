// Part of the game-server stand-in (not the real server): quests. It keeps each player's stamina,
// the quest being played, the continues used and the quests cleared; the quests' costs and rewards
// come from Data/QuestList.json, the maps from Data/QuestCategList.json, the minutes a stamina point
// takes to come back from Data/Stamina.json, the user level of an exp from Data/MstUserLevel.json.
// The battle is the client's.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class QuestApis
	{
		/// <summary>Stamina of a new player and the most it comes back to (a rule of this stand-in).</summary>
		public static int StaminaMax = 50;
		/// <summary>Stones one continue costs.</summary>
		public static int ContinueCost = 1;

		// data_status (ApiDataStatus.DataStatus)
		public const int quest_no_quest = 160002, quest_locked = 160003, quest_need_stamina = 160004,
			quest_event_schedule_error = 160008, quest_quest_id_mismatch = 160009, quest_illegal_instance = 160010,
			continue_point_short = 160014, continue_already_continue = 160015,
			raid_not_found_boss_instance = 330002, raid_battle_already_finish = 330007, raid_need_stamina = 330013;

		public sealed class Play { public string InstanceId, QuestKey; public RaidBoss Raid; public readonly HashSet<string> Continues = new HashSet<string>(); }
		public sealed class RaidBoss { public int InstanceId, Map, Part, Quest; public bool Finished; public UserAccount Owner; }
		public sealed class Record
		{
			public int Stamina = StaminaMax;
			public DateTime StaminaTime;	// from when the points below the maximum come back
			public Play Current;
			public readonly HashSet<string> Cleared = new HashSet<string>();
		}

		static readonly ConditionalWeakTable<UserAccount, Record> records = new ConditionalWeakTable<UserAccount, Record>();
		static readonly ConditionalWeakTable<GameState, List<RaidBoss>> raids = new ConditionalWeakTable<GameState, List<RaidBoss>>();
		static int nextInstance = 1;

		public static Record Of(UserAccount a) { return records.GetValue(a, k => new Record()); }
		public static List<RaidBoss> RaidBosses(GameState state) { return raids.GetValue(state, k => new List<RaidBoss>()); }

		/// <summary>A raid boss the player can fight (RaidApis makes them from its data).</summary>
		public static RaidBoss AddRaidBoss(GameState state, UserAccount owner, int map, int part, int quest)
		{
			lock (state.Gate) {
				var b = new RaidBoss { InstanceId = nextInstance++, Map = map, Part = part, Quest = quest, Owner = owner };
				raids.GetValue(state, k => new List<RaidBoss>()).Add(b);
				return b;
			}
		}

		public static void Register(ApiTable t)
		{
			t.Add("GetMapList", true, GetMapList);
			t.Add("GetQuestList", true, GetQuestList);
			t.Add("GetHelperList", true, GetHelperList);
			t.Add("StartQuest", true, r => Start(r, Key(r.Int("map_id"), r.Int("part_id"), r.Int("quest_id")), false));
			t.Add("MatchStartQuest", true, r => Start(r, Key(r.Int("map_id"), r.Int("part_id"), r.Int("quest_id")), false));
			t.Add("StartRaidBattle", true, StartRaidBattle);
			t.Add("EndQuest", true, EndQuest);
			t.Add("ContinueQuest", true, ContinueQuest);
		}

		/// <summary>The quest id as the client writes it (UtilityGame.GetQuestId): map 2, part 4, quest 2 digits.</summary>
		public static string Key(int map, int part, int quest) { return string.Format("{0:00}{1:0000}{2:00}", map, part, quest); }

		static JsonObject Quest(ApiRequest r, string key) { return Files.ReadJson(r.Server, "QuestList")[key] as JsonObject; }

		/// <summary>A map is open when it is active in the master and is an event map, map 1 or a quest of the map before it was cleared.</summary>
		static bool MapOpen(ApiRequest r, string index)
		{
			var categ = Files.ReadJson(r.Server, "QuestCategList")[index] as JsonObject;
			if (categ == null || !(bool)categ["active"]) return false;
			int map = int.Parse(index);
			if (map <= 1 || (bool?)categ["isEvent"] == true) return true;
			foreach (string k in Of(r.Account).Cleared) if (k.StartsWith((map - 1).ToString("00"), StringComparison.Ordinal)) return true;
			return false;
		}

		/// <summary>Out: [{index, isEnabled, name, option}] for each map of the master.</summary>
		static ApiReply GetMapList(ApiRequest r)
		{
			var list = new JsonArray();
			foreach (var kv in Files.ReadJson(r.Server, "QuestCategList").AsObject())
				list.Add(new JsonObject { ["index"] = kv.Key, ["isEnabled"] = MapOpen(r, kv.Key), ["name"] = kv.Value["name"]?.DeepClone(), ["option"] = "" });
			return ApiReply.Ok(list);
		}

		/// <summary>In: map_id. Out: [{map_id, part_id, quest_id, name, stamina, cleared}] of the map.</summary>
		static ApiReply GetQuestList(ApiRequest r)
		{
			var list = new JsonArray();
			foreach (var kv in Files.ReadJson(r.Server, "QuestList").AsObject()) {
				if ((int)kv.Value["map_id"] != r.Int("map_id")) continue;
				var q = (JsonObject)kv.Value.DeepClone();
				q["cleared"] = Of(r.Account).Cleared.Contains(kv.Key);
				list.Add(q);
			}
			return ApiReply.Ok(list);
		}

		/// <summary>
		/// In: mode (1 guild, 2 friend, 3 other). Out: [{gameuserId, type, point}]. The player's friends
		/// for mode 2, other players for mode 3; this stand-in has no guilds. A guest helper when nobody
		/// else is there.
		/// </summary>
		static ApiReply GetHelperList(ApiRequest r)
		{
			var list = new JsonArray();
			if (r.Int("mode") == 2)
				foreach (string id in FriendApis.Of(r.Account).Friends) list.Add(Helper(id, 2));
			if (r.Int("mode") == 3)
				foreach (var a in r.State.Accounts)
					if (a != r.Account && a.Initialized) list.Add(Helper(a.GameuserId, 3));
			if (list.Count == 0) list.Add(Helper("0", 3));
			return ApiReply.Ok(list);
		}

		static JsonObject Helper(string id, int type) { return new JsonObject { ["gameuserId"] = id, ["type"] = type, ["point"] = 10 }; }

		/// <summary>
		/// StartQuest / MatchStartQuest. In: map_id, part_id, quest_id, partner_ids, select_deck.
		/// Out: {instanceId, helperList}. Refusals: 160002 no such quest, 160008 its map is not
		/// active, 160003 its map not open yet, 160004 not enough stamina (raids: 330013).
		/// </summary>
		static ApiReply Start(ApiRequest r, string key, bool raid)
		{
			var q = Quest(r, key);
			if (q == null) return ApiReply.Refuse(quest_no_quest);
			string map = ((int)q["map_id"]).ToString();
			var categ = Files.ReadJson(r.Server, "QuestCategList")[map] as JsonObject;
			if (!raid && (categ == null || !(bool)categ["active"])) return ApiReply.Refuse(quest_event_schedule_error);
			if (!raid && !MapOpen(r, map)) return ApiReply.Refuse(quest_locked);
			var rec = Of(r.Account);
			RefillStamina(r, rec);
			int cost = (int)q["stamina"];
			if (rec.Stamina < cost) return ApiReply.Refuse(raid ? raid_need_stamina : quest_need_stamina);
			if (rec.Stamina >= StaminaMax) rec.StaminaTime = r.State.Clock();
			rec.Stamina -= cost;
			rec.Current = new Play { InstanceId = (nextInstance++).ToString(), QuestKey = key };
			return ApiReply.Ok(new JsonObject {
				["instanceId"] = rec.Current.InstanceId,
				["helperList"] = Helper(r.Field("partner_ids") ?? "0", 3),
			});
		}

		/// <summary>One point back for each recover_minutes (Data/Stamina.json) since StaminaTime, up to StaminaMax.</summary>
		static void RefillStamina(ApiRequest r, Record rec)
		{
			int minutes = (int)Files.ReadJson(r.Server, "Stamina")["recover_minutes"];
			int back = Math.Min(StaminaMax - rec.Stamina, (int)((r.State.Clock() - rec.StaminaTime).TotalMinutes / minutes));
			if (back <= 0) return;
			rec.Stamina += back;
			rec.StaminaTime = rec.StaminaTime.AddMinutes(back * minutes);
		}

		/// <summary>In: instance_id (a raid boss), select_deck, lose_soul, partner_ids. Refusals: 330002 no such boss, 330007 already beaten.</summary>
		static ApiReply StartRaidBattle(ApiRequest r)
		{
			List<RaidBoss> list;
			RaidBoss boss = raids.TryGetValue(r.State, out list) ? list.Find(b => b.InstanceId == r.Int("instance_id")) : null;
			if (boss == null) return ApiReply.Refuse(raid_not_found_boss_instance);
			if (boss.Finished) return ApiReply.Refuse(raid_battle_already_finish);
			ApiReply reply = Start(r, Key(boss.Map, boss.Part, boss.Quest), true);
			if (reply.DataStatus == 0) Of(r.Account).Current.Raid = boss;
			return reply;
		}

		/// <summary>
		/// In: instance_id, map_id, part_id, quest_id, is_clear, money (picked up in battle).
		/// On a clear the quest's exp and money (plus the money picked up) go to the profile, and the
		/// level follows the exp. The tutorial's first battle (0-0-0) starts without StartQuest: until
		/// it is cleared, its end is answered as that quest's.
		/// Out: {get_exp, get_money, exp, money}. Refusals: 160010 not the quest being played,
		/// 160009 other quest ids than at the start.
		/// </summary>
		static ApiReply EndQuest(ApiRequest r)
		{
			var rec = Of(r.Account);
			string key = Key(r.Int("map_id"), r.Int("part_id"), r.Int("quest_id"));
			if (rec.Current == null && key == Key(0, 0, 0) && !rec.Cleared.Contains(key)) rec.Current = new Play { InstanceId = r.Field("instance_id"), QuestKey = key };
			if (rec.Current == null || rec.Current.InstanceId != r.Field("instance_id")) return ApiReply.Refuse(quest_illegal_instance);
			if (rec.Current.QuestKey != key) return ApiReply.Refuse(quest_quest_id_mismatch);
			Play play = rec.Current;
			rec.Current = null;
			int exp = 0, money = 0;
			var p = r.Account.Profile;
			if (r.Int("is_clear") == 1) {
				var q = Quest(r, key);
				exp = (int)q["exp"];
				money = (int)q["money"] + Math.Max(0, r.Int("money"));
				rec.Cleared.Add(key);
				if (play.Raid != null) play.Raid.Finished = true;
				p.exp += exp;
				p.money += money;
				p.level = UserLevel(r, p.exp);
			}
			return ApiReply.Ok(new JsonObject { ["get_exp"] = exp, ["get_money"] = money, ["exp"] = p.exp, ["money"] = p.money });
		}

		/// <summary>The level of a total exp by Data/MstUserLevel.json: the last row it reaches (a 0 past level 1 ends the table).</summary>
		static int UserLevel(ApiRequest r, int exp)
		{
			var table = Files.ReadJson(r.Server, "MstUserLevel");
			int lv = 1;
			for (var row = table["2"]; row != null && (int)row["user_exp"] != 0 && (int)row["user_exp"] <= exp; row = table[(lv + 1).ToString()]) lv++;
			return lv;
		}

		/// <summary>
		/// In: continue_id. Costs ContinueCost stones of the quest being played.
		/// Out: {totalPaidPoint}. Refusals: 160014 not enough stones, 160015 that continue already
		/// used, 160010 no quest being played.
		/// </summary>
		static ApiReply ContinueQuest(ApiRequest r)
		{
			var rec = Of(r.Account);
			var p = r.Account.Profile;
			if (rec.Current == null) return ApiReply.Refuse(quest_illegal_instance);
			if (rec.Current.Continues.Contains(r.Field("continue_id") ?? "")) return ApiReply.Refuse(continue_already_continue);
			if (p.totalPaidPoint < ContinueCost) return ApiReply.Refuse(continue_point_short, new JsonObject { ["totalPaidPoint"] = p.totalPaidPoint });
			p.totalPaidPoint -= ContinueCost;
			rec.Current.Continues.Add(r.Field("continue_id") ?? "");
			return ApiReply.Ok(new JsonObject { ["totalPaidPoint"] = p.totalPaidPoint });
		}
	}
}
