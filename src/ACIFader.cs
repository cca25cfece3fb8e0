/*
 * Drives a screen filter's alpha through a TweenAlpha on a child: In and Reset fade to 1, Out
 * fades to 0, and Wait only pauses. Every action calls preAction, waits steptime, then calls
 * postAction.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// スクリーンフィルターのフェーダー。子の TweenAlpha でアルファを動かす。
/// Reset: すぐに覆う / In: steptime かけて覆う / Out: steptime かけて消す
/// </summary>
public class ACIFader : ActionCoroutineInprementBase<ACIFader>
{
	protected override IEnumerator ActionOfWait ()
	{
		preAction ();
		yield return new WaitForSeconds (steptime);
		postAction ();
	}

	protected override IEnumerator ActionOfIn ()
	{
		return fade (1f, steptime);
	}

	protected override IEnumerator ActionOfOut ()
	{
		return fade (0f, steptime);
	}

	protected override IEnumerator ActionOfReset ()
	{
		return fade (1f, 0f);
	}

	IEnumerator fade (float to, float time)
	{
		preAction ();
		TweenAlpha tw = GetComponentInChildren<TweenAlpha> ();
		if (tw != null) {
			// Starting from the current value lets a fade that interrupts another continue from
			// where it stopped. Reset passes duration 0 but still waits the full steptime below.
			tw.from = tw.value;
			tw.to = to;
			tw.duration = time;
			tw.PlayForward ();
		}
		yield return new WaitForSeconds (steptime);
		postAction ();
	}
}
