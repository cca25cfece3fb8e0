// Stand-in for WSNLibWrapper of WSNLib, the game's WebSocket client library (not in the sources): the
// client WSConnect drives. Messages and errors are queued on the socket's thread and handed over by
// the flush calls. Connected means the server's handshake {"eventId":"Connect","body":{vsid}} came;
// the wire is described in stubs/GameServer/Rooms/RoomServer.cs.
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using RALNORA_Network;

public class WSNLibWrapper<TDriver, TParser>
	where TDriver : class, IWSNLibDriver, new()
	where TParser : IWSNLibMessageParser, new()
{
	class Check { public WSNLibResponse response; public long due; }
	class ConnectBody { public string vsid; }

	readonly object gate = new object();
	readonly TParser parser = new TParser();
	readonly Stopwatch clock = Stopwatch.StartNew();
	readonly List<string> fingerprints = new List<string>();
	readonly Queue messages = new Queue();
	readonly Queue errors = new Queue();
	readonly Dictionary<string, Check> checks = new Dictionary<string, Check>();
	TDriver driver;
	bool handshaken;
	bool pause;
	long pausedAt;
	string myVsid = string.Empty;

	/// <summary>The server's id of this connection; kept after a close until reset or a new connect.</summary>
	public string vsid { get { lock (gate) return myVsid; } }
	public bool isConnected { get { lock (gate) return handshaken && driver.isOpen; } }

	/// <summary>While paused, the flushes hand over nothing and response checks do not run down.</summary>
	public bool isPause {
		get { lock (gate) return pause; }
		set {
			lock (gate) {
				if (pause == value) return;
				pause = value;
				if (pause) {
					pausedAt = clock.ElapsedMilliseconds;
				} else {
					foreach (Check c in checks.Values) c.due += clock.ElapsedMilliseconds - pausedAt;
				}
			}
		}
	}

	/// <summary>SHA-1 of a server certificate to trust on wss.</summary>
	public void addCertFingerprint(string sha1)
	{
		fingerprints.Add(sha1.Replace(":", "").ToLowerInvariant());
	}

	public void connect(WSNLibConnectURL url)
	{
		close();
		TDriver d = new TDriver();
		lock (gate) {
			driver = d;
			myVsid = string.Empty;
		}
		d.open(url.url, fingerprints, text => onText(d, text), message => onError(d, message), reason => onClose(d, reason));
	}

	public void close()
	{
		TDriver d;
		lock (gate) {
			d = driver;
			driver = null;
			handshaken = false;
			checks.Clear();
		}
		if (d != null) d.close();
	}

	public void reset()
	{
		close();
		lock (gate) {
			messages.Clear();
			errors.Clear();
			myVsid = string.Empty;
		}
	}

	public void sendMessage(string body, string eventId)
	{
		TDriver d;
		lock (gate) d = handshaken ? driver : null;
		if (d != null) d.send(parser.serialize(new WSNLibMessage { eventId = eventId, body = body }));
	}

	/// <summary>Awaits receiveId for timeout ms (again from now if already awaited); the check clears
	/// when a message of receiveId is handed over, else a SYS_ERR_RESPONSE_TIMEOUT of type "USER" is queued.</summary>
	public void addResponseCheck(string receiveId, string sendId, uint timeout)
	{
		lock (gate) {
			checks[receiveId] = new Check {
				response = new WSNLibResponse { eventId = receiveId, eventType = "USER" },
				due = clock.ElapsedMilliseconds + timeout,
			};
		}
	}

	/// <summary>Clears the check awaiting eventId.</summary>
	public void responseCheck(string eventType, string eventId)
	{
		lock (gate) {
			Check c;
			if (checks.TryGetValue(eventId, out c) && c.response.eventType == eventType) checks.Remove(eventId);
		}
	}

	/// <summary>Hands the messages over and clears the checks awaiting them (here, not on arrival: on
	/// loopback a reply can come before its sender has added the check).</summary>
	public Queue flushMessageQueue()
	{
		lock (gate) {
			Queue q = flush(messages);
			foreach (WSNLibMessage m in q) checks.Remove(m.eventId);
			return q;
		}
	}

	public Queue flushErrorQueue()
	{
		lock (gate) {
			if (!pause) {
				List<string> due = new List<string>();
				foreach (KeyValuePair<string, Check> c in checks) {
					if (c.Value.due <= clock.ElapsedMilliseconds) due.Add(c.Key);
				}
				foreach (string id in due) {
					errors.Enqueue(new WSNLibClientError(WSNLibClientError.ErrorCode.SYS_ERR_RESPONSE_TIMEOUT, id, false, checks[id].response));
					checks.Remove(id);
				}
			}
			return flush(errors);
		}
	}

	Queue flush(Queue queue)
	{
		Queue q = new Queue();
		while (!pause && queue.Count > 0) q.Enqueue(queue.Dequeue());
		return q;
	}

	void onText(TDriver d, string text)
	{
		WSNLibMessage msg = parser.deserialize<WSNLibMessage>(text);
		if (msg == null || msg.eventId == null) return;
		lock (gate) {
			if (d != driver) return;
			if (!handshaken) {
				// nothing but the handshake counts before it
				ConnectBody body = msg.eventId == "Connect" ? parser.deserialize<ConnectBody>(msg.body) : null;
				if (body != null && !string.IsNullOrEmpty(body.vsid)) {
					myVsid = body.vsid;
					handshaken = true;
				}
				return;
			}
			messages.Enqueue(msg);
		}
	}

	void onError(TDriver d, string message)
	{
		lock (gate) {
			if (d == driver) errors.Enqueue(new WSNLibClientError(WSNLibClientError.ErrorCode.SYS_ERR_DRIVER_ERROR, message, false));
		}
	}

	// A close this side did not ask for is fatal: CONNECT_FAILED before the handshake, else DISCONNECT_NOTIFY.
	void onClose(TDriver d, string reason)
	{
		lock (gate) {
			if (d != driver) return;
			driver = null;
			checks.Clear();
			errors.Enqueue(new WSNLibClientError(handshaken ? WSNLibClientError.ErrorCode.SYS_ERR_DISCONNECT_NOTIFY
				: WSNLibClientError.ErrorCode.SYS_ERR_CONNECT_FAILED, reason, true));
			handshaken = false;
		}
	}
}
