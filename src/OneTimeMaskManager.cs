/*
 * Shows the mask, waits delay seconds, runs the event, then keeps the mask until the given state's
 * location finishes loading. Without an instance, the event runs at once with no mask. ClearMask
 * stops every coroutine and hides the mask early.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 一度だけのマスク。覆ってから delay 後にイベントを呼び、開いた state のロケーションが揃ったら外す
/// </summary>
public class OneTimeMaskManager : SystemBase<OneTimeMaskManager>
{
	public GameObject mask;

	public static void InMask (Type state, float delay, EventDelegate ev)
	{
		if (Instance == null) {
			ev.Execute ();
			return;
		}
		Instance.StartCoroutine (Instance.play (state, delay, ev));
	}

	public static void ClearMask ()
	{
		if (Instance != null) {
			Instance.StopAllCoroutines ();
			Instance.mask.SetActive (false);
		}
	}

	IEnumerator play (Type state, float delay, EventDelegate ev)
	{
		mask.SetActive (true);
		yield return new WaitForSeconds (delay);
		ev.Execute ();
		TryLoop loop = new TryLoop ().setMethod (() => {
			BackGroundFrame bg = LocationEntityBase<BackGroundFrame>.getInstance ();
			// Additional states are checked first, then the main state by exact type; a missing
			// state or handler keeps the loop waiting.
			ILocationLoaderOnState s = bg.getAdditionStateInstance (state) ?? ((bg.state != null && bg.state.GetType () == state) ? bg.state : null);
			return s == null || s.location_hundler == null || !s.location_hundler.isProgressFinish;
		});
		while (loop.Next ()) {
			yield return true;
		}
		mask.SetActive (false);
	}
}
