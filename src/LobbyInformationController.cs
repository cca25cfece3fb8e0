/*
 * A static instance is set in Awake; setActive writes any text into the label and opens the window
 * only when the text is non-empty.
 */
using UnityEngine;

/// <summary>
/// ロビーの案内の一行 (今の画面の説明)。空の文なら閉じる
/// </summary>
public class LobbyInformationController : MonoBehaviour
{
	static LobbyInformationController instance;

	public GameObject window;
	public UILabel label;

	void Awake()
	{
		instance = this;
	}

	public static void setActive(string text)
	{
		if (instance == null) {
			return;
		}
		instance.label.text = text;
		instance.window.SetActive(!string.IsNullOrEmpty(text));
	}
}
