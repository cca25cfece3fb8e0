using UnityEngine;

/// <summary>
/// 要素の SendMessage で送る引数
/// </summary>
public class LPDSendMessageTelegram
{
	public GameObject gameObject;
	public string Parameter;
}
