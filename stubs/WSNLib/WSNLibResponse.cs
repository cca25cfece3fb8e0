// Stand-in for WSNLibResponse of WSNLib, the game's WebSocket client library (not in the sources):
// the awaited reply a response check timed out on (errorInfo of SYS_ERR_RESPONSE_TIMEOUT).
public class WSNLibResponse
{
	public string eventId;
	public string eventType;
}
