// Part of the game-server stand-in (not the real server): the HTTP side (API, data files, bundles)
// on 127.0.0.1, the room server beside it, and the request log tests read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	/// <summary>One answered request: HTTP (GET/POST) or a room message (Method "WS").</summary>
	public sealed class RequestRecord
	{
		public string Method;
		public string Path;
		public IReadOnlyDictionary<string, string> Form;
		public int Status;       // HTTP status (0 for room messages)
		public int ResultCode;   // API envelope result_code (0 otherwise)
		public int DataStatus;   // API envelope data_status (0 otherwise)

		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append(Method).Append(' ').Append(Path).Append(' ').Append(Status);
			if (Path != null && Path.StartsWith("/api/", StringComparison.Ordinal))
				sb.Append(" result_code=").Append(ResultCode).Append(" data_status=").Append(DataStatus);
			if (Form != null && Form.Count > 0) {
				sb.Append(" {");
				bool first = true;
				foreach (var kv in Form) {
					if (!first) sb.Append(", ");
					first = false;
					string v = kv.Value ?? "";
					sb.Append(kv.Key).Append('=').Append(v.Length > 80 ? v.Substring(0, 80) + "…" : v);
				}
				sb.Append('}');
			}
			return sb.ToString();
		}
	}

	public sealed class Server : IDisposable
	{
		public const string Host = "127.0.0.1";

		readonly object logGate = new object();
		readonly List<RequestRecord> log = new List<RequestRecord>();
		HttpListener listener;
		Thread acceptThread;

		public Server(string assetsRoot)
		{
			AssetsRoot = Path.GetFullPath(assetsRoot);
			State = new GameState();
			Api = ApiTable.CreateDefault();
			Rooms = new RoomServer(this);
		}

		/// <summary>The folder holding Data/ and AssetBundles/ (src/Assets).</summary>
		public string AssetsRoot { get; private set; }
		public string DataDir { get { return Path.Combine(AssetsRoot, "Data"); } }
		public string BundleDir { get { return Path.Combine(AssetsRoot, "AssetBundles"); } }

		/// <summary>Accounts, sessions and profiles, in memory.</summary>
		public GameState State { get; private set; }
		/// <summary>API handlers by ApiTarget name; more can be added before or after Start.</summary>
		public ApiTable Api { get; private set; }
		/// <summary>The WebSocket room server.</summary>
		public RoomServer Rooms { get; private set; }

		public int HttpPort { get; private set; }
		public int WsPort { get { return Rooms.Port; } }
		/// <summary>"http://127.0.0.1:PORT" (no trailing slash).</summary>
		public string BaseUrl { get { return "http://" + Host + ":" + HttpPort; } }
		public bool IsRunning { get { return listener != null; } }

		/// <summary>Called with one line per answered request (Program prints it).</summary>
		public Action<string> Logger;

		/// <summary>Starts HTTP and rooms; a port of 0 picks a free loopback port.</summary>
		public void Start(int httpPort = 0, int wsPort = 0)
		{
			if (listener != null) throw new InvalidOperationException("already started");
			HttpPort = httpPort > 0 ? httpPort : FreePort();
			var l = new HttpListener();
			l.Prefixes.Add("http://" + Host + ":" + HttpPort + "/");
			l.Start();
			listener = l;
			acceptThread = new Thread(() => AcceptLoop(l)) { IsBackground = true, Name = "GameServer.http" };
			acceptThread.Start();
			int ws = wsPort > 0 ? wsPort : FreePort(HttpPort);
			Rooms.Start(ws);
		}

		public void Stop()
		{
			var l = listener;
			listener = null;
			if (l != null) {
				try { l.Stop(); l.Close(); } catch (Exception) { }
			}
			Rooms.Stop();
		}

		public void Dispose() { Stop(); }

		/// <summary>A copy of the requests answered so far, oldest first.</summary>
		public IReadOnlyList<RequestRecord> Requests
		{
			get { lock (logGate) return log.ToArray(); }
		}

		public void ClearRequests()
		{
			lock (logGate) log.Clear();
		}

		internal void Record(RequestRecord r)
		{
			lock (logGate) log.Add(r);
			var logger = Logger;
			if (logger != null) {
				try { logger(r.ToString()); } catch (Exception) { }
			}
		}

		static int FreePort(int avoid = 0)
		{
			for (int i = 0; i < 10; i++) {
				var t = new TcpListener(IPAddress.Loopback, 0);
				t.Start();
				int port = ((IPEndPoint)t.LocalEndpoint).Port;
				t.Stop();
				if (port != avoid) return port;
			}
			throw new InvalidOperationException("no free port");
		}

		void AcceptLoop(HttpListener l)
		{
			while (l.IsListening) {
				HttpListenerContext ctx;
				try {
					ctx = l.GetContext();
				} catch (Exception) {
					return; // stopped
				}
				ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
			}
		}

		void Handle(HttpListenerContext ctx)
		{
			var rec = new RequestRecord {
				Method = ctx.Request.HttpMethod,
				Path = ctx.Request.Url.AbsolutePath,
				Form = new Dictionary<string, string>(),
			};
			try {
				string path = rec.Path;
				if (path.StartsWith("/api/", StringComparison.Ordinal)) {
					var form = FormReader.Read(ctx.Request);
					rec.Form = form;
					var reply = Api.Dispatch(this, Uri.UnescapeDataString(path.Substring(5)), form);
					rec.ResultCode = reply.ResultCode;
					rec.DataStatus = reply.DataStatus;
					Send(ctx, rec, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(reply.Json));
				} else if (ctx.Request.HttpMethod == "GET" && path.StartsWith("/data/", StringComparison.Ordinal)) {
					var file = Files.DataFile(this, Uri.UnescapeDataString(path.Substring(6)));
					if (file == null) Send(ctx, rec, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
					else Send(ctx, rec, 200, Files.ContentType(file), File.ReadAllBytes(file));
				} else if (ctx.Request.HttpMethod == "GET" && path.StartsWith("/bundles/", StringComparison.Ordinal)) {
					// /bundles/<platform>/<bundle>: every platform gets the same content.
					string[] parts = path.Substring(9).Split('/');
					byte[] zip = parts.Length == 2 ? Files.BundleZip(this, Uri.UnescapeDataString(parts[1])) : null;
					if (zip == null) Send(ctx, rec, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
					else Send(ctx, rec, 200, "application/zip", zip);
				} else {
					Send(ctx, rec, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
				}
			} catch (Exception e) {
				try { Send(ctx, rec, 500, "text/plain", Encoding.UTF8.GetBytes(e.ToString())); } catch (Exception) { }
			}
		}

		void Send(HttpListenerContext ctx, RequestRecord rec, int status, string contentType, byte[] body)
		{
			rec.Status = status;
			// Recorded before the body goes out, so a client that has its answer finds it in the log.
			Record(rec);
			var res = ctx.Response;
			res.StatusCode = status;
			res.ContentType = contentType;
			res.ContentLength64 = body.Length;
			res.OutputStream.Write(body, 0, body.Length);
			res.OutputStream.Close();
		}
	}
}
