// Stand-in for WSNLibConnectURL of WSNLib, the game's WebSocket client library (not in the sources):
// the room server's URL, ws[s]://host:port/room?pass=<pass>&version=<serverVersion>.
using System;

public class WSNLibConnectURL
{
	public bool isUseSSL { get; private set; }
	public string url { get; private set; }

	public WSNLibConnectURL(string host, int port, string serverVersion, string pass, bool useSSL)
	{
		isUseSSL = useSSL;
		url = (useSSL ? "wss://" : "ws://") + host + ":" + port + "/room?pass=" + Uri.EscapeDataString(pass ?? "")
			+ "&version=" + Uri.EscapeDataString(serverVersion ?? "");
	}
}
