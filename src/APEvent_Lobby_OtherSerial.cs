/*
 * Serial code entry: the limit label is filled once its message can be read, and Send submits the
 * trimmed code with the screen's cp_id, then shows one entry of the result message.
 */
using System;
using UnityEngine;

/// <summary>
/// シリアルコード入力: Label_limit に受付期限、input_code のコードを送る。結果は "APEvent_Lobby_OtherSerial.Result"
/// (タイトル,成功,ボタン,ロック,期限切れ,見つからない,使用済み,上限,その他) のダイアログ
/// </summary>
class APEvent_Lobby_OtherSerial : APEvent_Lobby_ChildBase
{
	protected override Type backState()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		return typeof(LLState_Lobby_Other);
	}

	// メッセージの表は画面と並んで読まれるので、読めるまで待って出す
	void Update()
	{
		UILabel label = transform.Find("Label_limit").GetComponent<UILabel>();
		// Runs every frame but only writes while the label is still empty.
		if (label.text == "") {
			label.text = Messages.get(transform, "APEvent_Lobby_OtherSerial.Limit", LocationEntityBase<Lobby_OtherSerial>.getInstance().limit_date_string);
		}
	}

	private void Event_Select_Send()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		var loader = gameObject.AddComponent<LoadJsons_SerialCode>();
		loader.cp_id = LocationEntityBase<Lobby_OtherSerial>.getInstance().cp_id;
		loader.serial_code = transform.Find("input_code").GetComponent<UIInput>().value.Trim();
		QueboxCollection.createQueboxAndAddQue("SerialCode." + loader.GetHashCode(), () => loader.isLoaded(), () => {
			Destroy(loader);
			int status = loader.response_container.data_status;
			int index = 8;
			if (loader.response_container.result_code == 0 && status == 0) {
				index = 1;
				OwnerProfileManager.Reload();	// プレゼントの印を読み直す
			} else if (status >= (int)ApiDataStatus.DataStatus.serial_code_miss_lock && status <= (int)ApiDataStatus.DataStatus.serial_code_max_limit) {
				index = 3 + status - (int)ApiDataStatus.DataStatus.serial_code_miss_lock;
			}
			string[] text = Messages.get(transform, "APEvent_Lobby_OtherSerial.Result", status).Split(',');
			// Entries 0 and 2 are always the title and the button.
			DialogController.setActive(new string[] { text[0], text[index], text[2] }, () => DialogController.setActive(false));
		});
	}
}
