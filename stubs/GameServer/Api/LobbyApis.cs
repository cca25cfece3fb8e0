// Part of the game-server stand-in (not the real server): what the lobby loads when it opens:
// banners, decks, missions, combine campaigns, the raid banner. Banners, missions, campaigns and the
// raid banner come from Data/BannerList.json, MissionInfo.json, CombineCampaign.json and
// RaidBattleBanner.json; decks are kept per player.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class LobbyApis
	{
		static readonly ConditionalWeakTable<UserAccount, List<JsonObject>> decks = new ConditionalWeakTable<UserAccount, List<JsonObject>>();
		static readonly ConditionalWeakTable<UserAccount, List<JsonObject>> raidDecks = new ConditionalWeakTable<UserAccount, List<JsonObject>>();

		public static void Register(ApiTable t)
		{
			t.Add("GetBannerInfoData", true, GetBannerInfoData);
			t.Add("GetDeckDataAll", true, r => Deck(Decks(r.Account, false)));
			t.Add("GetRaidDeckDataAll", true, r => Deck(Decks(r.Account, true)));
			t.Add("GetMissionInfo", true, r => ApiReply.Ok(Files.ReadJson(r.Server, "MissionInfo", true)));
			t.Add("GetCombineCampaign", true, r => ApiReply.Ok(Files.ReadJson(r.Server, "CombineCampaign", true)));
			t.Add("GetRaidBattleBanner", true, r => ApiReply.Ok(Files.ReadJson(r.Server, "RaidBattleBanner")));
		}

		/// <summary>
		/// A player's decks ([{deckId, isMain, userInventoryIds}]); at first one main deck with the
		/// first three monsters owned (the deck screens change them).
		/// </summary>
		public static List<JsonObject> Decks(UserAccount a, bool raid)
		{
			return (raid ? raidDecks : decks).GetValue(a, k => new List<JsonObject> {
				new JsonObject {
					["deckId"] = 1,
					["isMain"] = true,
					["userInventoryIds"] = new JsonArray(k.Inventory.Keys.Take(3).Select(id => (JsonNode)id).ToArray()),
				},
			});
		}

		static ApiReply Deck(List<JsonObject> list)
		{
			return ApiReply.Ok(new JsonArray(list.Select(d => d.DeepClone()).ToArray()));
		}

		/// <summary>Out: [{image, state, android_url}]; a relative android_url is a page of this server's /data/.</summary>
		static ApiReply GetBannerInfoData(ApiRequest r)
		{
			var list = (JsonArray)Files.ReadJson(r.Server, "BannerList", true).DeepClone();
			foreach (JsonObject b in list) {
				string url = (string)b["android_url"];
				if (!string.IsNullOrEmpty(url) && !url.Contains("://")) b["android_url"] = r.Server.BaseUrl + "/data/" + url;
			}
			return ApiReply.Ok(list);
		}
	}
}
