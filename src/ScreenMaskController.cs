/*
 * Sets the mask's active state every frame from LoadBase.isMasking, and Clear hides it at once
 * when an instance exists.
 */
using UnityEngine;

/// <summary>
/// 読み込み中(LoadBase.isMasking)に画面のタッチを止めるマスク
/// </summary>
public class ScreenMaskController : SystemBase<ScreenMaskController>
{
	public GameObject mask;

	void Update ()
	{
		mask.SetActive (LoadBase.isMasking ());
	}

	public static void Clear ()
	{
		if (Instance != null) {
			Instance.mask.SetActive (false);
		}
	}
}
