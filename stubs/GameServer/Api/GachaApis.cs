// Part of the game-server stand-in (not the real server): the gacha. The gachas and their pools are
// Data/GachaList.json ([{gachaId, groupId, GachaType, name, dischargeNumber, Price, cost, costNum,
// itemId, endDate?, pool:[{inventoryId, ratio}]}]); a monster's rarity is its chara_rare in
// Data/MstMonster.json. Drawn monsters go into the player's inventory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class GachaApis
	{
		/// <summary>Monsters a player may hold (a rule of this stand-in).</summary>
		public static int InventoryMax = 100;
		public static Random Random = new Random();

		// data_status (ApiDataStatus.DataStatus)
		public const int gacha_space_short = 211001, gacha_cost_short = 211002, gacha_invalid_term = 211003;

		public static void Register(ApiTable t)
		{
			t.Add("GetGachaList", true, GetGachaList);
			t.Add("GetGachaPrizeList", true, GetGachaPrizeList);
			t.Add("GachaMain", true, GachaMain);
		}

		static JsonObject Gacha(ApiRequest r, int id)
		{
			return Files.ReadJson(r.Server, "GachaList", true).AsArray().Cast<JsonObject>().FirstOrDefault(g => (int)g["gachaId"] == id);
		}

		static bool Open(ApiRequest r, JsonObject g)
		{
			return g["endDate"] == null || r.State.Clock() < DateTime.Parse((string)g["endDate"]);
		}

		/// <summary>Out: the open gachas, without their pools.</summary>
		static ApiReply GetGachaList(ApiRequest r)
		{
			var list = new JsonArray();
			foreach (JsonObject g in Files.ReadJson(r.Server, "GachaList", true).AsArray()) {
				if (!Open(r, g)) continue;
				var row = (JsonObject)g.DeepClone();
				row.Remove("pool");
				list.Add(row);
			}
			return ApiReply.Ok(list);
		}

		/// <summary>In: gacha_id. Out: {rarityInfo:[{rarity, ratio}], prizeInfo:[{rarity, ratioInfo:[{inventoryId}]}]}.</summary>
		static ApiReply GetGachaPrizeList(ApiRequest r)
		{
			var g = Gacha(r, r.Int("gacha_id"));
			if (g == null) return ApiReply.Error(ErrorCodes.INVALID_PARAM);
			var mst = Files.ReadJson(r.Server, "MstMonster");
			var byRare = g["pool"].AsArray().GroupBy(p => (int)mst[(string)p["inventoryId"]]["chara_rare"]).ToList();
			return ApiReply.Ok(new JsonObject {
				["rarityInfo"] = new JsonArray(byRare.Select(x => (JsonNode)new JsonObject { ["rarity"] = x.Key, ["ratio"] = x.Sum(p => (int)p["ratio"]) }).ToArray()),
				["prizeInfo"] = new JsonArray(byRare.Select(x => (JsonNode)new JsonObject {
					["rarity"] = x.Key,
					["ratioInfo"] = new JsonArray(x.Select(p => (JsonNode)new JsonObject { ["inventoryId"] = int.Parse((string)p["inventoryId"]) }).ToArray()),
				}).ToArray()),
			});
		}

		/// <summary>
		/// In: gacha_id, discharge_number. Stones pay the Price; friend points pay Price/dischargeNumber a
		/// draw for as many draws as they cover. Out: {gachaResult:[monster…]}. Refusals (data_status):
		/// 211003 out of term, 211002 cost short (tickets are not kept here), 211001 box full.
		/// </summary>
		static ApiReply GachaMain(ApiRequest r)
		{
			var g = Gacha(r, r.Int("gacha_id"));
			if (g == null || (int)g["dischargeNumber"] != r.Int("discharge_number")) return ApiReply.Error(ErrorCodes.INVALID_PARAM);
			if (!Open(r, g)) return ApiReply.Refuse(gacha_invalid_term);
			var p = r.Account.Profile;
			string type = (string)g["GachaType"];
			int n = (int)g["dischargeNumber"], price = (int)g["Price"], per = price / n;
			int have = type == "Stone" ? p.totalPaidPoint : type == "Point" ? p.friendPoint : 0;
			if (type == "Point" && per > 0) { n = Math.Min(n, have / per); price = per * n; }
			if (n == 0 || have < price || type != "Stone" && type != "Point") return ApiReply.Refuse(gacha_cost_short);
			if (r.Account.Inventory.Count + n > InventoryMax) return ApiReply.Refuse(gacha_space_short);
			if (type == "Stone") p.totalPaidPoint -= price; else p.friendPoint -= price;
			var pool = g["pool"].AsArray();
			int total = pool.Sum(x => (int)x["ratio"]);
			var result = new JsonArray();
			for (int i = 0; i < n; i++) {
				int pick = Random.Next(total);
				var hit = pool.First(x => (pick -= (int)x["ratio"]) < 0);
				result.Add(AddMonster(r.Account, (string)hit["inventoryId"]));
			}
			return ApiReply.Ok(new JsonObject { ["gachaResult"] = result });
		}

		/// <summary>
		/// A new monster (level 1) in the account's inventory under the next free userInventoryId;
		/// isNew when the player had none of its kind. Returns a copy.
		/// </summary>
		public static JsonObject AddMonster(UserAccount a, string inventoryId)
		{
			bool isNew = !a.Inventory.Values.Any(m => (string)m["inventoryId"] == inventoryId);
			string id = (a.Inventory.Keys.Select(int.Parse).DefaultIfEmpty(0).Max() + 1).ToString();
			a.Inventory[id] = new JsonObject { ["userInventoryId"] = id, ["inventoryId"] = inventoryId, ["level"] = 1, ["isNew"] = isNew };
			return (JsonObject)a.Inventory[id].DeepClone();
		}
	}
}
