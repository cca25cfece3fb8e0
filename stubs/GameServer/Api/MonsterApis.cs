// Part of the game-server stand-in (not the real server): monster evolution on the player's
// inventory, by Data/MstEvolution.json (key: the base's master id; material1..5, evolved_id,
// synthetic_cost).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class MonsterApis
	{
		// result_code INVENTORY_INVALID (LoadJsonsNlib_ErrorCode)
		public const int INVENTORY_INVALID = 139000;

		public static void Register(ApiTable t)
		{
			t.Add("EvolveInventory", true, EvolveInventory);
		}

		/// <summary>
		/// In: user_inventory_id. Uses up one other owned monster for each material and the coins; the
		/// base becomes evolved_id at level 1. Out: the evolved monster. INVENTORY_INVALID when it has no
		/// evolution or lacks a material or coins.
		/// </summary>
		static ApiReply EvolveInventory(ApiRequest r)
		{
			var inv = r.Account.Inventory;
			string id = r.Field("user_inventory_id") ?? "";
			JsonObject b;
			if (!inv.TryGetValue(id, out b)) return ApiReply.Error(ErrorCodes.INVALID_PARAM);
			var evo = Files.ReadJson(r.Server, "MstEvolution")[(string)b["inventoryId"]];
			if (evo == null || r.Account.Profile.money < (int)evo["synthetic_cost"]) return ApiReply.Error(INVENTORY_INVALID);
			var used = new List<string>();
			for (int i = 1; i <= 5; i++) {
				string m = (string)evo["material" + i];
				if (string.IsNullOrEmpty(m)) continue;
				string k = inv.Keys.FirstOrDefault(x => x != id && !used.Contains(x) && (string)inv[x]["inventoryId"] == m);
				if (k == null) return ApiReply.Error(INVENTORY_INVALID);
				used.Add(k);
			}
			r.Account.Profile.money -= (int)evo["synthetic_cost"];
			foreach (string k in used) inv.Remove(k);
			b["inventoryId"] = (string)evo["evolved_id"];
			b["level"] = 1;
			return ApiReply.Ok(b.DeepClone());
		}
	}
}
