/*
 * Fills the takeover ID and its expiry from the last StartTakeover result each time the object is
 * enabled, with a time format chosen by result.
 */
using System;
using UnityEngine;

/// <summary>
/// 引き継ぎ ID と期限 (LoadJsons_StartTakeover.result) を Label_id / Label_limit に出す。発行済みの画面と、result なら発行の結果の画面
/// </summary>
class APEvent_Lobby_OtherIdIssued : APEvent_Lobby_ChildBase
{
	public bool result;

	void Start()
	{
		OnEnable();
	}

	protected override Type backState()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		return typeof(LLState_Lobby_Other);
	}

	// 開き直した時も出し直す (複製の途中はラベルがまだ無い)
	void OnEnable()
	{
		var t = LoadJsons_StartTakeover.result;
		Transform id = transform.Find("Label_id");
		// With no result or no Label_id it returns without touching any label.
		if (t == null || id == null) {
			return;
		}
		id.GetComponent<UILabel>().text = t.takeover_id;
		// limit_date is read as Unix seconds and shown in local time.
		transform.Find("Label_limit").GetComponent<UILabel>().text = DateTimeOffset.FromUnixTimeSeconds(t.limit_date).LocalDateTime
			.ToString(result ? TextConst.APEVENT_LOBBY_OTHERIDRESULT_TIME : TextConst.APEVENT_LOBBY_OTHERIDISSUED_TIME);
	}
}
