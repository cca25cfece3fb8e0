/*
 * Shows today's login bonus. SetNowTarget stores the target, prize and stamp count statically.
 * Update then waits until the LoginBonus location's message table has loaded, turns on the
 * target's stamp and fills the label. Clearing nowTarget makes this happen once per SetNowTarget
 * call.
 */
using UnityEngine;

/// <summary>
/// ログインボーナス画面のイベント。今日の賞品 (SetNowTarget) にスタンプを押して説明を出し、OK でロビーへ
/// </summary>
public class APEvent_LoginBonus : AttachPrefabEvent_Base
{
	/// <summary>
	/// Static, so SetNowTarget can be called without a reference to this component.
	/// </summary>
	static GameObject nowTarget;
	static PrizeData nowPrize;
	static int nowStamp;

	public UILabel label;

	public static void SetNowTarget(GameObject target, PrizeData prize, int stamp)
	{
		nowTarget = target;
		nowPrize = prize;
		nowStamp = stamp;
	}

	// 今日の分が決まり、メッセージが読めたら一度だけ (ロケーションが消えた後は何もしない)
	void Update()
	{
		LoginBonus location = LocationEntityBase<LoginBonus>.getInstance();
		ILanguage table = location != null ? location.Messagetable : null;
		if (nowTarget == null || table == null || !table.isLoaded()) {
			return;
		}
		nowTarget.transform.Find("stamp").gameObject.SetActive(true);
		label.text = Messages.get(transform, "APEvent_LoginBonus.SetNowTarget", nowStamp, nowPrize.num);
		// Clearing this stops later frames from stamping again.
		nowTarget = null;
	}

	void Event_Select_OK()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		BackGroundFrame.next_state = new LLState_Lobby();
	}
}
