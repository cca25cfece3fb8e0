// Stand-in for WSNLibMessage of WSNLib, the game's WebSocket client library (not in the sources):
// one message, as sent and as queued for flushMessageQueue.
public class WSNLibMessage
{
	public string eventId;
	public string body;
}
