/*
 * Every static setActive overload works on Instance. The bool forms only show or hide the window,
 * with an optional cancel sound on hide. The text forms fill the title and message, walk every
 * selector value, show only the buttons that custom holds, relabel them and bind their click, then
 * show the window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 共通ダイアログ。window の下に title / message のラベルと、selector 名のボタン(yes / no / submit、文字は子の UILabel)を持つ。
/// インスタンスが無い時は何もしない
/// </summary>
public class DialogController : SystemBase<DialogController>
{
	public enum selector { yes, no, submit }
	public class Customize
	{
		public string text;
		public Action action;
	}

	public GameObject window;
	public UILabel title;
	public UILabel message;

	public static bool IsActiveDialog {
		// Also false when no instance exists, so callers need no null check.
		get { return Instance != null && Instance.window.activeSelf; }
	}

	public static void setActive (bool active)
	{
		setActive (active, true);
	}
	/// <summary>
	/// se: 閉じる時にキャンセル音を鳴らす(ボタンの処理の中で閉じる時は false)
	/// </summary>
	public static void setActive (bool active, bool se)
	{
		if (Instance == null) { return; }
		Instance.window.SetActive (active);
		if (!active && se && SystemBase<AudioManager2>.Instance != null) {
			SystemBase<AudioManager2>.Instance.ReqSE ("se_Cancel");
		}
	}
	public static void setActive (bool active, Action callback)
	{
		setActive (active);
		// The callback runs right after the show or hide, in the same call.
		if (callback != null) { callback (); }
	}
	public static void setActive (string title, string msg, Dictionary<selector, Customize> custom)
	{
		setActive (new string[]{ title, msg }, custom);
	}
	/// <summary>
	/// text : タイトル, 本文, 決定ボタンの文字
	/// </summary>
	public static void setActive (string[] text, Action action)
	{
		// Only the submit button is shown; with fewer than three strings its label keeps whatever
		// text it had before.
		setActive (text, new Dictionary<selector, Customize> {
			{ selector.submit, new Customize (){ text = text.Length > 2 ? text [2] : null, action = action } }
		});
	}
	/// <summary>
	/// text : タイトル, 本文。custom に無いボタンは隠す
	/// </summary>
	public static void setActive (string[] text, Dictionary<selector, Customize> custom)
	{
		if (Instance == null) {
			// Without an instance the text is only logged as a warning, and no dialog appears.
			Debug.LogWarning ("! missing DialogController ...{0}", string.Join (",", text));
			return;
		}
		Instance.title.text = text [0];
		// text[0] is always read, so the array needs at least one entry; with one entry the body
		// is empty.
		Instance.message.text = text.Length > 1 ? text [1] : string.Empty;
		foreach (selector s in Enum.GetValues (typeof(selector))) {
			GameObject button = Instance.window.transform.Find (s.ToString ()).gameObject;
			Customize c;
			// When the selector is missing, TryGetValue leaves c null, so the button is hidden and
			// skipped.
			button.SetActive (custom.TryGetValue (s, out c));
			if (c == null) { continue; }
			if (c.text != null) {
				// Passing true finds the label even under inactive children.
				button.GetComponentInChildren<UILabel> (true).text = c.text;
			}
			Action act = c.action;
			// NGUI's EventDelegate.Set replaces the click list, so a button never keeps an earlier
			// dialog's action.
			EventDelegate.Set (button.GetComponent<UIButton> ().onClick, () => {
				if (act != null) { act (); }
			});
		}
		Instance.window.SetActive (true);
	}
}
