// Part of the game-server stand-in (not the real server): the raid list. A player meets the raid
// bosses of Data/RaidBattleList.json (each on a quest of Data/QuestList.json) the first time the
// list is asked for; the fight is StartRaidBattle and EndQuest (QuestApis).
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class RaidApis
	{
		public static void Register(ApiTable t)
		{
			t.Add("GetRaidBattleList", true, GetRaidBattleList);
		}

		/// <summary>Out: [{instanceId, isOwn, mapId, partId, questId, questName}] of the player's bosses not beaten yet.</summary>
		static ApiReply GetRaidBattleList(ApiRequest r)
		{
			var bosses = QuestApis.RaidBosses(r.State);
			if (!bosses.Any(b => b.Owner == r.Account))
				foreach (JsonNode n in Files.ReadJson(r.Server, "RaidBattleList", true).AsArray())
					QuestApis.AddRaidBoss(r.State, r.Account, (int)n["map_id"], (int)n["part_id"], (int)n["quest_id"]);
			var quests = Files.ReadJson(r.Server, "QuestList");
			var list = new JsonArray();
			foreach (var b in bosses.Where(b => b.Owner == r.Account && !b.Finished))
				list.Add(new JsonObject {
					["instanceId"] = b.InstanceId, ["isOwn"] = true, ["mapId"] = b.Map, ["partId"] = b.Part, ["questId"] = b.Quest,
					["questName"] = quests[QuestApis.Key(b.Map, b.Part, b.Quest)]?["name"]?.DeepClone(),
				});
			return ApiReply.Ok(list);
		}
	}
}
