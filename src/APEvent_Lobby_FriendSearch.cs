/*
 * Friend search screen: Search hides the old result, looks up the trimmed ID and either fills
 * result or shows a message, and Request asks to befriend the person in found, with
 * FriendList.ShowResult choosing the dialog from the listed statuses.
 */
using System;
using UnityEngine;

/// <summary>
/// フレンド検索: input_uid の ID で検索し、見つかれば result に出す。無い・自分の ID ならダイアログ。
/// result の btn_request でその人に申請 (RequestFriend)、答えは "APEvent_Lobby_FriendSearch.Request" のダイアログ
/// </summary>
class APEvent_Lobby_FriendSearch : APEvent_Lobby_ChildBase
{
	UserProfile found;	// result に出ている人

	protected override Type backState()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		return typeof(LLState_Lobby_Friend);
	}

	private void Event_Select_Search()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		GameObject result = transform.Find("result").gameObject;
		// Hidden first so a failed search does not leave the previous person shown.
		result.SetActive(false);
		var loader = gameObject.AddComponent<LoadJsons_SearchUserFromUid>();
		loader.uid = transform.Find("input_uid").GetComponent<UIInput>().value.Trim();
		QueboxCollection.createQueboxAndAddQue("FriendSearch." + loader.GetHashCode(), () => loader.isLoaded(), () => {
			UserProfile u = loader.getResult();
			Destroy(loader);
			if (u == null) {
				// 159988: FRIEND_TARGET_OWN_USER
				string key = loader.response_container.result_code == 159988 ? "APEvent_Lobby_FriendSearch.Own" : "APEvent_Lobby_FriendSearch.NotFound";
				string[] text = Messages.get(transform, key, loader.uid).Split(',');
				// The dialog's callback only closes it.
				DialogController.setActive(text, () => DialogController.setActive(false));
				return;
			}
			result.transform.Find("Label_name").GetComponent<UILabel>().text = u.nickname;
			result.transform.Find("Label_level").GetComponent<UILabel>().text = u.level.ToString();
			result.transform.Find("Label_id").GetComponent<UILabel>().text = TextConst.FRIENDLIST_1_2 + u.gameuserId;
			result.SetActive(true);
			// found changes only on success; after a failed search it keeps the earlier person.
			found = u;
		});
	}

	private void Event_Select_Request()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		var loader = gameObject.AddComponent<LoadJsons_RequestFriend>();
		loader.uid = found.gameuserId;
		// Copied before the request so the dialog shows the name that was sent.
		string name = found.nickname;
		QueboxCollection.createQueboxAndAddQue("RequestFriend." + loader.GetHashCode(), () => loader.isLoaded(), () => {
			Destroy(loader);
			FriendList.ShowResult(transform, "APEvent_Lobby_FriendSearch.Request", loader, name, ApiDataStatus.DataStatus.friend_already_request
				, ApiDataStatus.DataStatus.friend_already_frined, ApiDataStatus.DataStatus.friend_my_data_max, ApiDataStatus.DataStatus.friend_data_max);
		});
	}
}
