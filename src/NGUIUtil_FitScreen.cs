/*
 * Sets this object's UIWidget to the screen's pixel size once, in Start.
 */
using UnityEngine;

/// <summary>
/// ウィジェットを画面の大きさに合わせる
/// </summary>
public class NGUIUtil_FitScreen : MonoBehaviour
{
	void Start ()
	{
		UIWidget w = GetComponent<UIWidget> ();
		if (w != null) {
			w.SetDimensions (Screen.width, Screen.height);
		}
	}
}
