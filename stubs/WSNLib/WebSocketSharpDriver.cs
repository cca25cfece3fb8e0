// Stand-in for WebSocketSharpDriver of WSNLib, the game's WebSocket client library (not in the
// sources): the socket under WSNLibWrapper, on the NuGet package WebSocketSharp-netstandard. Only its
// synchronous Connect/Send/Close are used (its async paths call BeginInvoke, which .NET 10 lacks).
// The callbacks run on the socket's thread.
using System;
using System.Collections.Generic;
using WebSocketSharp;

namespace RALNORA_Network
{
	public interface IWSNLibDriver
	{
		bool isOpen { get; }
		void open(string url, List<string> fingerprints, Action<string> onText, Action<string> onError, Action<string> onClose);
		void send(string text);
		void close();
	}
}

public class WebSocketSharpDriver : RALNORA_Network.IWSNLibDriver
{
	WebSocket ws;

	public bool isOpen { get { WebSocket w = ws; return w != null && w.ReadyState == WebSocketState.Open; } }

	/// <summary>Connects before it returns; a refusal comes back through onClose.</summary>
	public void open(string url, List<string> fingerprints, Action<string> onText, Action<string> onError, Action<string> onClose)
	{
		try {
			ws = new WebSocket(url);
			ws.Log.Level = LogLevel.Fatal;
			if (ws.IsSecure && fingerprints.Count > 0) {
				ws.SslConfiguration.ServerCertificateValidationCallback = (s, cert, chain, err) =>
					cert != null && fingerprints.Contains(cert.GetCertHashString().ToLowerInvariant());
			}
			ws.OnMessage += (s, e) => { if (e.IsText) onText(e.Data); };
			ws.OnError += (s, e) => onError(e.Message);
			ws.OnClose += (s, e) => onClose(e.Code + " " + e.Reason);
			ws.Connect();
		} catch (Exception e) {
			onClose(e.Message);
		}
	}

	public void send(string text)
	{
		WebSocket w = ws;
		if (w != null) w.Send(text);
	}

	public void close()
	{
		WebSocket w = ws;
		if (w != null) w.Close();
	}
}
