/*
 * Sends the typed password to issue a takeover ID: success moves to the result screen, any failure
 * shows a dialog instead.
 */
using System;
using UnityEngine;

/// <summary>
/// 引き継ぎ ID 未発行: input_password のパスワードで発行 (EndTakeover2) して結果の画面へ。
/// 拒否は "APEvent_Lobby_OtherIdUnissued.Failed" (タイトル,本文,ボタン) のダイアログ
/// </summary>
class APEvent_Lobby_OtherIdUnissued : APEvent_Lobby_ChildBase
{
	protected override Type backState()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		return typeof(LLState_Lobby_Other);
	}

	private void Event_Select_Issue()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		var loader = gameObject.AddComponent<LoadJsons_EndTakeover2>();
		// The password is sent as typed, without trimming.
		loader.password = transform.Find("input_password").GetComponent<UIInput>().value;
		QueboxCollection.createQueboxAndAddQue("EndTakeover2." + loader.GetHashCode(), () => loader.isLoaded(), () => {
			Destroy(loader);
			// Success needs both result_code and data_status to be 0; anything else reaches the
			// dialog, whose message receives data_status.
			if (loader.response_container.result_code == 0 && loader.response_container.data_status == 0) {
				changeState(typeof(LLState_Lobby_OtherIdResult));
				return;
			}
			string[] text = Messages.get(transform, "APEvent_Lobby_OtherIdUnissued.Failed", loader.response_container.data_status).Split(',');
			DialogController.setActive(text, () => DialogController.setActive(false));
		});
	}
}
