/*
 * After the default post-steps, refreshes every UIPanel under the created object, inactive ones
 * included.
 */
using UnityEngine;
using System;

/// <summary>
/// NGUI の生成物向けデコレータ。パネルを更新してから続きを呼ぶ
/// </summary>
public class LPDNGUI : LPDDefault
{
	public override void PostAction ()
	{
		base.PostAction ();
		refreshUIPanelStatic (newpref, null);
	}

	public static void refreshUIPanelStatic (GameObject go, Action callback)
	{
		foreach (UIPanel p in go.GetComponentsInChildren<UIPanel> (true)) {
			p.Refresh ();
		}
		// callback may be null; otherwise it runs after all panels have refreshed.
		if (callback != null) {
			callback ();
		}
	}
}
