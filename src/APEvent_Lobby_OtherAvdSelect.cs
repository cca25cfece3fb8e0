/*
 * Story recap selector: labels both buttons on attach, and each choice stores isEvent statically
 * before opening LLState_Lobby_OtherAdvList.
 */
using System;

/// <summary>
/// ストーリーの振り返り: 本編 (AdvList) かイベント (AdvList2) を選んで章の一覧へ
/// </summary>
class APEvent_Lobby_OtherAvdSelect : APEvent_Lobby_ChildBase
{
	/// <summary>
	/// False for the main story, true for events; static so the next screen can read it.
	/// </summary>
	public static bool isEvent;

	protected override Type backState()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		return typeof(LLState_Lobby_Other);
	}

	private void Attach_Label(LPDSendMessageTelegram args)
	{
		args.gameObject.transform.Find("btn_story").GetComponent<UILabel>().text = TextConst.APEVENT_LOBBY_OTHERAVDSELECT_STORY;
		args.gameObject.transform.Find("btn_event").GetComponent<UILabel>().text = TextConst.APEVENT_LOBBY_OTHERAVDSELECT_EVENT;
	}

	private void Event_Select_Story()
	{
		select(false);
	}

	private void Event_Select_Event()
	{
		select(true);
	}

	void select(bool e)
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		isEvent = e;
		changeState(typeof(LLState_Lobby_OtherAdvList));
	}
}
