/*
 * FrameEnable stores its value statically even with no instance, and shows or hides the frame only
 * when an instance and frame exist.
 */
using UnityEngine;

/// <summary>
/// ゲーム画面の外側の枠。FrameEnable で枠(frame)を出し入れする
/// </summary>
public class OutSideFrameControll : SystemBase<OutSideFrameControll>
{
	public GameObject frame;
	static bool enable;

	public static bool FrameEnable {
		get { return enable; }
		set {
			enable = value;
			if (Instance != null && Instance.frame != null) {
				Instance.frame.SetActive (value);
			}
		}
	}
}
