/*
 * An endless per-frame coroutine that forwards an Escape press to the current state's
 * OnBackButton, skipped when there is no frame or state, or while a location change is running.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 端末の戻るキー。押されたフレームに今のステートの OnBackButton を呼ぶ (画面の切り替え中は呼ばない)
/// </summary>
public class MUTaskCheckBackKey : IMainframeUpdateTask
{
	public MUTaskCheckBackKey(){}

	public IEnumerator play (object[] args = null)
	{
		while (true) {
			BackGroundFrame frame = LocationEntityBase<BackGroundFrame>.getInstance();
			if (Input.GetKeyDown(KeyCode.Escape) && frame != null && frame.state != null && !BackGroundFrame.isChangeLocation) {
				frame.state.OnBackButton();
			}
			yield return true;
		}
	}
}
