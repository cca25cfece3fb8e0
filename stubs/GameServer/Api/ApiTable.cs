// Part of the game-server stand-in (not the real server): the table of API handlers keyed by
// ApiTarget name, the session check and the JSON envelope every API answer comes in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>What a handler gets: the form fields, the server, and the session's account.</summary>
	public sealed class ApiRequest
	{
		public string Name;
		public Server Server;
		public IReadOnlyDictionary<string, string> Form;
		/// <summary>The caller's account when the API needs a session (else null).</summary>
		public UserAccount Account;

		public GameState State { get { return Server.State; } }

		public string Field(string name)
		{
			string v;
			return Form.TryGetValue(name, out v) ? v : null;
		}

		public bool Has(string name) { return !string.IsNullOrEmpty(Field(name)); }

		public int Int(string name, int fallback = 0)
		{
			int v;
			return int.TryParse(Field(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : fallback;
		}
	}

	/// <summary>What a handler answers; the table wraps it in the envelope.</summary>
	public sealed class ApiReply
	{
		public int ResultCode;
		public int DataStatus;
		public JsonNode Data;
		/// <summary>The account whose session goes in the envelope (set by the login APIs).</summary>
		public UserAccount Account;
		/// <summary>The envelope as sent (filled by the table).</summary>
		public string Json;

		public static ApiReply Ok(JsonNode data) { return new ApiReply { Data = data }; }
		/// <summary>A game-rule refusal: result_code 0, data_status set.</summary>
		public static ApiReply Refuse(int dataStatus, JsonNode data = null) { return new ApiReply { DataStatus = dataStatus, Data = data }; }
		/// <summary>A protocol error: result_code set.</summary>
		public static ApiReply Error(int resultCode) { return new ApiReply { ResultCode = resultCode }; }
	}

	public delegate ApiReply ApiHandler(ApiRequest request);

	public sealed class ApiTable
	{
		sealed class Entry { public bool NeedsSession; public ApiHandler Handler; }

		readonly Dictionary<string, Entry> handlers = new Dictionary<string, Entry>(StringComparer.Ordinal);

		/// <summary>The table with every area's handlers; a new area file adds its Register here.</summary>
		public static ApiTable CreateDefault()
		{
			var t = new ApiTable();
			BootApis.Register(t);
			AccountApis.Register(t);
			UserApis.Register(t);
			LoginApis.Register(t);
			QuestApis.Register(t);
			RaidApis.Register(t);
			GachaApis.Register(t);
			MonsterApis.Register(t);
			LobbyApis.Register(t);
			ShopApis.Register(t);
			FriendApis.Register(t);
			CoopApis.Register(t);
			return t;
		}

		/// <summary>Adds or replaces the handler of an API (name as in ApiTarget.Name).</summary>
		public void Add(string name, bool needsSession, ApiHandler handler)
		{
			lock (handlers) handlers[name] = new Entry { NeedsSession = needsSession, Handler = handler };
		}

		public bool Contains(string name)
		{
			lock (handlers) return handlers.ContainsKey(name);
		}

		public ApiReply Dispatch(Server server, string name, IReadOnlyDictionary<string, string> form)
		{
			var req = new ApiRequest { Name = name, Server = server, Form = form };
			Entry entry;
			lock (handlers) handlers.TryGetValue(name, out entry);
			ApiReply reply;
			lock (server.State.Gate) {
				if (entry == null) {
					reply = ApiReply.Error(ErrorCodes.NOT_SUPPORTED);
				} else {
					int code = 0;
					if (entry.NeedsSession) {
						UserAccount account;
						code = server.State.CheckSession(req.Field("gameuser_id"), req.Field("session_key"), out account);
						req.Account = account;
					}
					if (code != 0) {
						reply = ApiReply.Error(code);
					} else {
						try {
							reply = entry.Handler(req) ?? ApiReply.Error(ErrorCodes.SYSTEM_ERROR);
						} catch (Exception e) {
							Console.Error.WriteLine("GameServer: " + name + " failed: " + e);
							reply = ApiReply.Error(ErrorCodes.SYSTEM_ERROR);
						}
					}
				}
				reply.Json = Envelope(req, reply).ToJsonString(Json.Options);
			}
			return reply;
		}

		/// <summary>
		/// {"result_code","data_status","gameuser_id","session_key","session_id","session_id2","data"}.
		/// Session fields: the account's session when the reply or the request has one; null after a
		/// session error; otherwise what the request sent, unchanged.
		/// </summary>
		static JsonObject Envelope(ApiRequest req, ApiReply reply)
		{
			UserAccount a = reply.Account ?? req.Account;
			bool sessionError = reply.ResultCode >= 10000 && reply.ResultCode <= 10006;
			string gameuserId = a != null ? a.GameuserId : req.Field("gameuser_id");
			string key = a != null ? a.SessionKey : sessionError ? null : req.Field("session_key");
			string id = a != null ? a.SessionId : sessionError ? null : req.Field("session_id");
			string id2 = a != null ? a.SessionId2 : sessionError ? null : req.Field("session_id2");
			return new JsonObject {
				["result_code"] = reply.ResultCode,
				["data_status"] = reply.DataStatus,
				["gameuser_id"] = gameuserId,
				["session_key"] = key,
				["session_id"] = id,
				["session_id2"] = id2,
				["data"] = reply.Data ?? new JsonObject(),
			};
		}
	}
}
