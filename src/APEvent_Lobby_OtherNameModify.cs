/*
 * Sends the typed nickname, maps the returned data_status to one entry of the comma-separated
 * result message, and on success stores and redraws the new name.
 */
using System;
using UnityEngine;

/// <summary>
/// ニックネーム変更: Label_name に今の名前、input_name の名前で ChangeNickName。結果は
/// "APEvent_Lobby_OtherNameModify.Result" (タイトル,成功,ボタン,空,同じ名前,長すぎる,使えない言葉,その他) のダイアログ
/// </summary>
class APEvent_Lobby_OtherNameModify : APEvent_Lobby_ChildBase
{
	protected override Type backState()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		return typeof(LLState_Lobby_Other);
	}

	void Start()
	{
		showName();
	}

	void showName()
	{
		transform.Find("Label_name").GetComponent<UILabel>().text = ParameterUserProfile.OwnerProfile.nickname + TextConst.APEVENT_LOBBY_OTHERNAMEMODIFY_NAME_POSTFIX;
	}

	private void Event_Select_Decide()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		var loader = gameObject.AddComponent<LoadJsons_ChangeNickName>();
		loader.nickname = transform.Find("input_name").GetComponent<UIInput>().value;
		QueboxCollection.createQueboxAndAddQue("ChangeNickName", () => loader.isLoaded(), () => {
			Destroy(loader);
			int index;
			// Entries 1 and 3 to 7 are chosen here; 0 is the title and 2 the button, so the dialog
			// always shows title, chosen line and button.
			switch ((ApiDataStatus.DataStatus)loader.data_status) {
			case ApiDataStatus.DataStatus.success: index = 1; break;
			case ApiDataStatus.DataStatus.nickname_is_empty: index = 3; break;
			case ApiDataStatus.DataStatus.same_nickname: index = 4; break;
			case ApiDataStatus.DataStatus.nickname_is_too_long: index = 5; break;
			case ApiDataStatus.DataStatus.negative_nickname:
			case ApiDataStatus.DataStatus.negative_word: index = 6; break;
			default: index = 7; break;
			}
			if (index == 1 && loader.response_container.result_code == 0) {
				ParameterUserProfile.OwnerProfile.nickname = LoadJsons_ChangeNickName.getChangeNickNameResult().nickname;
				showName();
			} else if (index == 1) {
				index = 7;
			}
			// The message receives the nickname after any update, so on success it is the new one.
			string[] text = Messages.get(transform, "APEvent_Lobby_OtherNameModify.Result", ParameterUserProfile.OwnerProfile.nickname).Split(',');
			DialogController.setActive(new string[] { text[0], text[index], text[2] }, () => DialogController.setActive(false));
		});
	}
}
