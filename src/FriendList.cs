using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フレンドの一覧 (GetFriendList)、requests なら申請者の一覧 (GetFriendRequestData)。grid/item をユーザーごとに複製する
/// </summary>
public class FriendList : MonoBehaviour
{
	public bool requests;

	void Start()
	{
		ILoadStreamUser loader = requests ? (ILoadStreamUser)gameObject.AddComponent<LoadJsons_GetFriendRequestData>() : gameObject.AddComponent<LoadJsons_GetFriendList>();
		QueboxCollection.createQueboxAndAddQue("FriendList." + GetHashCode(), () => loader.isLoaded(), () => {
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
			}
			transform.Find("grid").GetComponent<UIGrid>().Reposition();
			transform.Find("Label_count").GetComponent<UILabel>().text = users.Count.ToString();
		});
	}
}
