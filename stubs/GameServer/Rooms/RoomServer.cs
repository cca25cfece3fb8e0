// Part of the game-server stand-in (not the real server): the WebSocket room server the coop
// matching and battle talk through (WebSocketSharp's server, 127.0.0.1 only).
//
// Wire (shared with the client library stand-in, WSNLib):
//   URL    ws://127.0.0.1:<port>/room?pass=<pass>&version=<serverVersion>   (version is not checked)
//   frame  one text frame a message: {"eventId":"<id>","body":"<text, JSON of WSUserBCData.*>"}
//   open   the server's first frame to a new connection is
//          {"eventId":"Connect","body":"{\"vsid\":\"<vsid>\"}"}; nothing else is sent to it then.
//          A third connection to a pass is refused: closed with code 1008 "room full".
//   RoomInfo  -> "RoomInfoResp" {roomId, opMaxTime, opInterval, continueTime, respTimeout, location} to the sender
//   RoomOut   -> "RoomOutResp" {vsid} to the sender, "RoomOutNotify" {vsid} to the other member;
//                the sender leaves the room. A socket closed without RoomOut sends RoomOutNotify too.
//   any other eventId is relayed, frame unchanged, to the other member only (dropped when alone).
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace GameServer
{
	public sealed class RoomServer
	{
		public const string ServicePath = "/room";
		public const int MemberMax = 2;

		sealed class Room
		{
			public string Pass;
			public readonly List<string> Members = new List<string>(); // vsids, in order of joining
		}

		readonly Server server;
		readonly object gate = new object();
		readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>(StringComparer.Ordinal);
		readonly Dictionary<string, string> roomIds = new Dictionary<string, string>(StringComparer.Ordinal);
		WebSocketServer ws;

		// RoomInfoResp settings, in seconds; the defaults are those of the client's Room.RoomInfo.
		public double OpMaxTime = 20;
		public double OpInterval = 0.5;
		public double ContinueTime = 30;
		public double RespTimeout = 10;
		public string Location = "";

		internal RoomServer(Server server) { this.server = server; }

		public int Port { get; private set; }
		/// <summary>The URL a client of pass connects to.</summary>
		public string Url(string pass, string serverVersion = "")
		{
			return "ws://" + Server.Host + ":" + Port + ServicePath + "?pass=" + Uri.EscapeDataString(pass ?? "")
				+ "&version=" + Uri.EscapeDataString(serverVersion ?? "");
		}

		/// <summary>
		/// Ties a pass to the roomId the matching API gave out, for RoomInfoResp (a pass with none
		/// answers its pass as roomId).
		/// </summary>
		public void SetRoomId(string pass, string roomId)
		{
			lock (gate) roomIds[pass] = roomId;
		}

		/// <summary>The vsids connected under pass, in order of joining.</summary>
		public IReadOnlyList<string> Members(string pass)
		{
			Room room;
			lock (gate) return rooms.TryGetValue(pass, out room) ? room.Members.ToArray() : new string[0];
		}

		internal void Start(int port)
		{
			Port = port;
			ws = new WebSocketServer(IPAddress.Loopback, port);
			ws.Log.Level = LogLevel.Fatal;
			ws.AddWebSocketService<RoomSession>(ServicePath, s => s.Rooms = this);
			ws.Start();
		}

		internal void Stop()
		{
			var s = ws;
			ws = null;
			if (s != null) {
				try { s.Stop(); } catch (Exception) { }
			}
			lock (gate) rooms.Clear();
		}

		// ---- called by sessions ----

		/// <summary>
		/// Adds vsid to the room of pass unless full; greet runs under the lock before it becomes a
		/// member, so its handshake goes out before any relayed traffic.
		/// </summary>
		internal bool Join(string pass, string vsid, Action greet)
		{
			lock (gate) {
				Room room;
				if (!rooms.TryGetValue(pass, out room)) room = new Room { Pass = pass };
				if (room.Members.Count >= MemberMax) return false;
				greet();
				rooms[pass] = room;
				room.Members.Add(vsid);
				return true;
			}
		}

		/// <summary>Removes vsid; tells the other member (RoomOutNotify) when it was still in.</summary>
		internal void Leave(string pass, string vsid)
		{
			string other;
			lock (gate) {
				Room room;
				if (!rooms.TryGetValue(pass, out room) || !room.Members.Remove(vsid)) return;
				other = room.Members.Count > 0 ? room.Members[0] : null;
				if (room.Members.Count == 0) rooms.Remove(pass);
			}
			if (other != null) SendTo(other, Frame("RoomOutNotify", new JsonObject { ["vsid"] = vsid }));
		}

		internal void OnFrame(string pass, string vsid, string text)
		{
			string eventId = null;
			try {
				using (var doc = JsonDocument.Parse(text)) {
					JsonElement e;
					if (doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty("eventId", out e))
						eventId = e.GetString();
				}
			} catch (JsonException) { }
			server.Record(new RequestRecord {
				Method = "WS",
				Path = ServicePath + "/" + (eventId ?? "?"),
				Form = new Dictionary<string, string> { ["pass"] = pass, ["vsid"] = vsid },
			});
			if (eventId == null) return;

			if (eventId == "RoomInfo") {
				string roomId;
				lock (gate) if (!roomIds.TryGetValue(pass, out roomId)) roomId = pass;
				SendTo(vsid, Frame("RoomInfoResp", new JsonObject {
					["roomId"] = roomId,
					["opMaxTime"] = OpMaxTime,
					["opInterval"] = OpInterval,
					["continueTime"] = ContinueTime,
					["respTimeout"] = RespTimeout,
					["location"] = Location,
				}));
			} else if (eventId == "RoomOut") {
				SendTo(vsid, Frame("RoomOutResp", new JsonObject { ["vsid"] = vsid }));
				Leave(pass, vsid);
			} else {
				string other = Other(pass, vsid);
				if (other != null) SendTo(other, text);
			}
		}

		string Other(string pass, string vsid)
		{
			lock (gate) {
				Room room;
				if (!rooms.TryGetValue(pass, out room) || !room.Members.Contains(vsid)) return null;
				foreach (string m in room.Members) if (m != vsid) return m;
				return null;
			}
		}

		internal static string Frame(string eventId, JsonObject body)
		{
			return new JsonObject { ["eventId"] = eventId, ["body"] = body.ToJsonString(Json.Options) }.ToJsonString(Json.Options);
		}

		void SendTo(string vsid, string frame)
		{
			var s = ws;
			if (s == null) return;
			try {
				s.WebSocketServices[ServicePath].Sessions.SendTo(frame, vsid);
			} catch (InvalidOperationException) {
				// the member's socket is gone; its close will clean up
			}
		}
	}

	/// <summary>One connection; its WebSocketSharp session ID is its vsid.</summary>
	sealed class RoomSession : WebSocketBehavior
	{
		/// <summary>
		/// The handshake waits this long after the socket opens: WebSocketSharp-netstandard fails
		/// (delegate BeginInvoke, not on .NET Core) on a frame that arrives while its OnOpen still
		/// runs, on either side, so neither side may get a frame that early.
		/// </summary>
		const int GreetDelayMs = 100;

		internal RoomServer Rooms;
		readonly object gate = new object();
		string pass;
		bool joined, closed;

		protected override void OnOpen()
		{
			pass = Context.QueryString["pass"] ?? "";
			string vsid = ID;
			Task.Delay(GreetDelayMs).ContinueWith(_ => Greet(vsid));
		}

		void Greet(string vsid)
		{
			bool full = false;
			lock (gate) {
				if (closed) return;
				try {
					joined = Rooms.Join(pass, vsid, () => Send(RoomServer.Frame("Connect", new JsonObject { ["vsid"] = vsid })));
					full = !joined;
				} catch (InvalidOperationException) {
					return; // closed meanwhile
				}
			}
			if (full) {
				try { Sessions.CloseSession(vsid, (ushort)CloseStatusCode.PolicyViolation, "room full"); } catch (Exception) { }
			}
		}

		protected override void OnMessage(MessageEventArgs e)
		{
			bool ok;
			lock (gate) ok = joined;
			if (ok && e.IsText) Rooms.OnFrame(pass, ID, e.Data);
		}

		protected override void OnClose(CloseEventArgs e)
		{
			bool was;
			lock (gate) {
				was = joined;
				joined = false;
				closed = true;
			}
			if (was) Rooms.Leave(pass, ID);
		}

		protected override void OnError(WebSocketSharp.ErrorEventArgs e)
		{
		}
	}
}
