// Stand-in for WSNLibClientError of WSNLib, the game's WebSocket client library (not in the sources):
// an error queued for flushErrorQueue; isError marks a fatal one (the socket is gone).
public class WSNLibClientError
{
	public enum ErrorCode
	{
		SYS_ERR_DRIVER_ERROR,
		SYS_ERR_CONNECT_FAILED,
		SYS_ERR_KEY_EXCHANGE_FAILED,
		SYS_ERR_RESPONSE_TIMEOUT,
		SYS_ERR_RECIEVE_PACKET_LOST,
		SYS_ERR_RESEND_FAILED,
		SYS_ERR_RESPONSE_NOT_WAIT,
		SYS_ERR_DISCONNECT_NOTIFY,
	}

	public ErrorCode errorCode;
	public string message;
	public bool isError;
	public object errorInfo;

	public WSNLibClientError(ErrorCode code, string message, bool isError, object info = null)
	{
		errorCode = code;
		this.message = code + ": " + message;
		this.isError = isError;
		errorInfo = info;
	}
}
