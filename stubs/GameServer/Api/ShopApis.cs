// Part of the game-server stand-in (not the real server): stones and the shop. The product list, the
// receipt check of a purchase (the billing stand-in's receipts are taken as paid; each counts once),
// the payment history, the shop's display list, the medal exchange list, the present box and the
// mission details (their progress counted from the player's state). Products, shop items, medals, a
// new player's presents and missions come from Data/PaymentProduct.json, ShopProduct.json,
// MedalExchange.json, PresentBox.json, MissionDetail.json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class ShopApis
	{
		// data_status (ApiDataStatus.DataStatus)
		public const int present_no_present = 140003, payment_invalid_response = 50002, unknown_product_id = 50003, payment_processed = 50004;

		public sealed class Record
		{
			public readonly List<JsonObject> Presents = new List<JsonObject>();
			public readonly List<JsonObject> History = new List<JsonObject>();
			public int NextPresentId = 1;
		}

		static readonly ConditionalWeakTable<UserAccount, Record> records = new ConditionalWeakTable<UserAccount, Record>();
		static readonly HashSet<string> receipts = new HashSet<string>();

		/// <summary>The player's presents and history; a new player's box holds Data/PresentBox.json.</summary>
		public static Record Of(ApiRequest r)
		{
			return records.GetValue(r.Account, a => {
				var rec = new Record();
				foreach (JsonObject p in (JsonArray)Files.ReadJson(r.Server, "PresentBox", true)) AddPresent(rec, (JsonObject)p.DeepClone());
				return rec;
			});
		}

		/// <summary>A present in the box ({category, item_id, num, message}; present_id and limit_date added).</summary>
		public static void AddPresent(Record rec, JsonObject p)
		{
			p["present_id"] = rec.NextPresentId++;
			p["limit_date"] = DateTimeOffset.UtcNow.AddDays(30).ToUnixTimeSeconds();
			rec.Presents.Add(p);
		}

		public static void Register(ApiTable t)
		{
			t.Add("GetPaymentProductList", true, r => ApiReply.Ok(Files.ReadJson(r.Server, "PaymentProduct", true)));
			t.Add("PaymentGoogle", true, Payment);
			t.Add("GetPaymentHistoryList", true, r => ApiReply.Ok(new JsonArray(Of(r).History.AsEnumerable().Reverse().Select(h => h.DeepClone()).ToArray())));
			t.Add("GetShopProductList", true, r => ApiReply.Ok(Files.ReadJson(r.Server, "ShopProduct", true)));
			t.Add("GetMedalExchangeInfo", true, r => ApiReply.Ok(Files.ReadJson(r.Server, "MedalExchange", true)));
			t.Add("GetMissionDetailInfo", true, r => ApiReply.Ok(Missions(r)));
			t.Add("GetPresentBoxData", true, r => ApiReply.Ok(new JsonArray(Of(r).Presents.Select(p => p.DeepClone()).ToArray())));
			t.Add("GetPresent", true, GetPresent);
		}

		/// <summary>
		/// The missions of Data/MissionDetail.json [{mission_id, name, progress, goal}], each one's progress
		/// (up to its goal) counted from the player's state by its "count": "quest" the quests cleared,
		/// "monster" the monsters owned.
		/// </summary>
		public static JsonArray Missions(ApiRequest r)
		{
			var list = (JsonArray)Files.ReadJson(r.Server, "MissionDetail", true).DeepClone();
			foreach (JsonObject m in list) {
				string count = (string)m["count"];
				int have = count == "quest" ? QuestApis.Of(r.Account).Cleared.Count : count == "monster" ? r.Account.Inventory.Count : 0;
				m.Remove("count");
				m["progress"] = Math.Min(have, (int)m["goal"]);
			}
			return list;
		}

		/// <summary>
		/// In: product_id, receipt. Credits the product's stones and adds its price to the period total.
		/// Out: {paidPoint, periodPaymentPrice}. Refusals: 50002 no receipt, 50003 unknown product, 50004 receipt used.
		/// </summary>
		static ApiReply Payment(ApiRequest r)
		{
			var product = Files.ReadJson(r.Server, "PaymentProduct", true).AsArray().OfType<JsonObject>().FirstOrDefault(p => (string)p["product_id"] == r.Field("product_id"));
			if (!r.Has("receipt")) return ApiReply.Refuse(payment_invalid_response);
			if (product == null) return ApiReply.Refuse(unknown_product_id);
			if (!receipts.Add(r.Field("receipt"))) return ApiReply.Refuse(payment_processed);
			var p = r.Account.Profile;
			p.totalPaidPoint += (int)product["item_quantity"];
			p.periodPaymentPrice += (int)product["price"];
			Of(r).History.Add(new JsonObject { ["name"] = (string)product["name"], ["price"] = (int)product["price"], ["date"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() });
			return ApiReply.Ok(new JsonObject { ["paidPoint"] = p.totalPaidPoint, ["periodPaymentPrice"] = p.periodPaymentPrice });
		}

		/// <summary>
		/// In: present_id. Credits it by category (PresentListItem.Category: 0 monster, 1-2 stones,
		/// 3 friend points, 4 coins, 6 awake points) and removes it. Out: the profile. Refusal: 140003 no such present.
		/// </summary>
		static ApiReply GetPresent(ApiRequest r)
		{
			var rec = Of(r);
			var present = rec.Presents.FirstOrDefault(x => (int)x["present_id"] == r.Int("present_id"));
			if (present == null) return ApiReply.Refuse(present_no_present);
			rec.Presents.Remove(present);
			var p = r.Account.Profile;
			int num = (int)present["num"];
			switch ((int)present["category"]) {
				case 0: for (int i = 0; i < num; i++) GachaApis.AddMonster(r.Account, present["item_id"].ToString()); break;
				case 1: case 2: p.totalPaidPoint += num; break;
				case 3: p.friendPoint += num; break;
				case 4: p.money += num; break;
				case 6: p.awakePoint += num; break;
			}
			return ApiReply.Ok(UserApis.Profile(r));
		}
	}
}
