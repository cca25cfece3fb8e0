/*
 * Keeps the most recently awoken footer in a static field so that static SetVisibilty can toggle
 * it; calls made before any Awake do nothing.
 */
using UnityEngine;

/// <summary>
/// ロビー下のメニュー (タブのボタン)。SetVisibilty で出し入れする
/// </summary>
public class LobbyFooterController : MonoBehaviour
{
	static LobbyFooterController instance;

	void Awake()
	{
		instance = this;
	}

	public static void SetVisibilty(bool visible)
	{
		if (instance != null) {
			instance.gameObject.SetActive(visible);
		}
	}
}
