/*
 * Start adds the list loader for the current mode and queues a callback that clones the hidden
 * grid/item template once per user, binds each row's buttons to closures over that user and row,
 * repositions the grid and shows the count. A row button adds a request component and passes it to
 * send, which waits for the response, shows the answer through ShowResult and, on success, removes
 * the row and lowers the count. ShowResult is public and static, so other screens can use the same
 * message layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フレンドの一覧 (GetFriendList)、requests なら申請者の一覧 (GetFriendRequestData)。grid/item をユーザーごとに複製する。
/// 行のボタン: フレンドは btn_release で解除 (FriendRelease)、申請は btn_accept / btn_refuse で返答 (ReplyRequestFriend)。済んだ行は消す
/// </summary>
public class FriendList : MonoBehaviour
{
	public bool requests;
	int count;

	void Start()
	{
		ILoadStreamUser loader = requests ? (ILoadStreamUser)gameObject.AddComponent<LoadJsons_GetFriendRequestData>() : gameObject.AddComponent<LoadJsons_GetFriendList>();
		// The hash code puts this instance into the queue name.
		QueboxCollection.createQueboxAndAddQue("FriendList." + GetHashCode(), () => loader.isLoaded(), () => {
			// The list can be destroyed before the load ends; Unity's overloaded == then makes
			// this equal null, and the callback stops.
			if (this == null) {
				return;
			}
			Dictionary<string, UserProfile> users = requests ? ISettingGetter<LoadJsons_GetFriendRequestData.Json, UserProfile>.GetAll() : ISettingGetter<LoadJsons_GetFriendList.Json, UserProfile>.GetAll();
			GameObject template = transform.Find("grid/item").gameObject;
			foreach (UserProfile u in users.Values) {
				GameObject item = FactoryPrefab.Create(template, "item_" + u.gameuserId);
				item.SetActive(true);
				item.transform.Find("Label_name").GetComponent<UILabel>().text = u.nickname;
				item.transform.Find("Label_level").GetComponent<UILabel>().text = u.level.ToString();
				item.transform.Find("Label_id").GetComponent<UILabel>().text = TextConst.FRIENDLIST_1_2 + u.gameuserId;
				// Copied to a local so each row's handlers keep their own user.
				UserProfile user = u;
				if (requests) {
					UIEventListener.Get(item.transform.Find("btn_accept").gameObject).onClick = go => reply(user, item, true);
					UIEventListener.Get(item.transform.Find("btn_refuse").gameObject).onClick = go => reply(user, item, false);
				} else {
					UIEventListener.Get(item.transform.Find("btn_release").gameObject).onClick = go => release(user, item);
				}
			}
			transform.Find("grid").GetComponent<UIGrid>().Reposition();
			// Kept so that each finished row can lower the shown count by one.
			count = users.Count;
			transform.Find("Label_count").GetComponent<UILabel>().text = count.ToString();
		});
	}

	void reply(UserProfile u, GameObject item, bool accept)
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		var loader = gameObject.AddComponent<LoadJsons_ReplyRequestFriend>();
		loader.uid = u.gameuserId;
		loader.accept = accept;
		if (accept) {
			// Accepting lists three refusal statuses and refusing one; their order picks the
			// message entry in ShowResult.
			send(loader, item, u.nickname, "FriendList.Accept", ApiDataStatus.DataStatus.friend_no_friend_request
				, ApiDataStatus.DataStatus.friend_my_data_max, ApiDataStatus.DataStatus.friend_data_max);
		} else {
			send(loader, item, u.nickname, "FriendList.Refuse", ApiDataStatus.DataStatus.friend_no_friend_request);
		}
	}

	void release(UserProfile u, GameObject item)
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		var loader = gameObject.AddComponent<LoadJsons_FriendRelease>();
		loader.uid = u.gameuserId;
		send(loader, item, u.nickname, "FriendList.Release", ApiDataStatus.DataStatus.friend_no_friend);
	}

	// 答えを出し、済んだ行を消す
	void send(ILoadStreamUser loader, GameObject item, string name, string key, params ApiDataStatus.DataStatus[] statuses)
	{
		QueboxCollection.createQueboxAndAddQue("FriendList." + loader.GetHashCode(), () => loader.isLoaded(), () => {
			Destroy(loader);
			// An error or a nonzero status leaves the row in place.
			if (this == null || !ShowResult(transform, key, loader, name, statuses)) {
				return;
			}
			if (requests) {
				OwnerProfileManager.Reload();	// ホームの印 (申請の数) を読み直す
			}
			Destroy(item);
			transform.Find("grid").GetComponent<UIGrid>().repositionNow = true;
			// Decrements first, then shows the new count.
			transform.Find("Label_count").GetComponent<UILabel>().text = (--count).ToString();
		});
	}

	/// <summary>
	/// フレンドの申請・返答・解除の答えのダイアログ。key の文は タイトル,成功,ボタン,statuses の順の断り…,その他 ({0} は相手の名前)。
	/// 成功なら true。通信の失敗 (error) はここでは出さない
	/// </summary>
	public static bool ShowResult(Transform transform, string key, ILoadStreamUser loader, string name, params ApiDataStatus.DataStatus[] statuses)
	{
		// A transport error returns false and shows no dialog.
		if (loader.error != null) {
			return false;
		}
		// data_status is used when nonzero; otherwise result_code decides.
		int status = loader.response_container.data_status != 0 ? loader.response_container.data_status : loader.response_container.result_code;
		int i = Array.IndexOf(statuses, (ApiDataStatus.DataStatus)status);
		string[] text = Messages.get(transform, key, name).Split(',');
		// Example with three statuses: the text has a title at 0, success at 1, button at 2,
		// refusals at 3 to 5 and the fallback at 6; status 0 picks 1, the second status picks 4,
		// and an unknown status (i is -1) picks 6.
		DialogController.setActive(new string[] { text[0], text[status == 0 ? 1 : 3 + (i < 0 ? statuses.Length : i)], text[2] }, () => DialogController.setActive(false));
		return status == 0;
	}
}
