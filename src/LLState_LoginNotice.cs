/*
 * Shows the login notice and stores today's date in PlayerPrefs. When an onClose callback is given
 * and the stored date already equals today, it queues its own close instead of opening. Closing
 * runs onClose and removes the state from the background frame.
 */
using System;
using UnityEngine;

/// <summary>
/// ログイン時のお知らせ。ロビーが自動で開く時 (onClose あり) は一日一回だけで、その日二度目は開かずに onClose。
/// 閉じると onClose を呼んでステートを外す
/// </summary>
public class LLState_LoginNotice : LLState_Base<LoginNotice>
{
	static readonly string SHOWN_DATE_KEY = "LLState_LoginNotice.shown";
	Action m_callback;

	public LLState_LoginNotice(Action onClose = null) : base()
	{
		m_callback = onClose;
	}

	public override void Execute()
	{
		// This is the local date as year, month and day digits, so the check is per calendar day
		// on the device clock.
		string today = DateTime.Now.ToString("yyyyMMdd");
		if (m_callback != null && PlayerPrefs.GetString(SHOWN_DATE_KEY) == today) {
			// 追加された後で閉じる
			QueboxCollection.Que.Add(new QueEntity_Default(callNonActive));
			return;
		}
		// The date is stored even when onClose is null, so a later automatic open on the same day
		// is skipped.
		PlayerPrefs.SetString(SHOWN_DATE_KEY, today);
		base.Execute();
	}

	// 開かなかった時は画面 (開いている別のお知らせ) に触れない
	public override void Close()
	{
		if (location_instance != null) {
			base.Close();
		}
	}

	public override void callNonActive()
	{
		base.callNonActive();
		if (m_callback != null) {
			// onClose runs before the state is removed from the background frame.
			m_callback();
		}
		LocationEntityBase<BackGroundFrame>.RemoveLocation(this);
	}

	public override void OnBackButton()
	{
		// Back closes through the queue in the same way as the skipped case in Execute.
		QueboxCollection.Que.Add(new QueEntity_Default(callNonActive));
	}
}
