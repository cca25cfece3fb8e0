// Part of the game-server stand-in (not the real server): APIs the client calls at boot, before
// it has a session.
using System;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class BootApis
	{
		public static void Register(ApiTable t)
		{
			t.Add("GetApiEndpoint", false, GetApiEndpoint);
			t.Add("GetGameInfo", false, GetGameInfo);
		}

		/// <summary>Where this server's parts are: API, data files, bundles, room server.</summary>
		static ApiReply GetApiEndpoint(ApiRequest r)
		{
			string b = r.Server.BaseUrl;
			return ApiReply.Ok(new JsonObject {
				["api"] = b + "/api/",
				["data"] = b + "/data/",
				["bundles"] = b + "/bundles/",
				["room_host"] = Server.Host,
				["room_port"] = r.Server.WsPort,
			});
		}

		/// <summary>Game-wide information: Data/GameInfo.json as it is (empty if absent) and the server time.</summary>
		static ApiReply GetGameInfo(ApiRequest r)
		{
			JsonNode info = Files.ReadJson(r.Server, "GameInfo");
			var data = info as JsonObject ?? new JsonObject { ["info"] = info };
			data["server_time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			return ApiReply.Ok(data);
		}
	}
}
