using System;
using UnityEngine;

/// <summary>
/// フレンド検索: input_uid の ID で検索し、見つかれば result に出す。無ければダイアログ
/// </summary>
class APEvent_Lobby_FriendSearch : APEvent_Lobby_ChildBase
{
	protected override Type backState()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		return typeof(LLState_Lobby_Friend);
	}

	private void Event_Select_Search()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		GameObject result = transform.Find("result").gameObject;
		result.SetActive(false);
		var loader = gameObject.AddComponent<LoadJsons_SearchUserFromUid>();
		loader.uid = transform.Find("input_uid").GetComponent<UIInput>().value.Trim();
		QueboxCollection.createQueboxAndAddQue("FriendSearch." + loader.GetHashCode(), () => loader.isLoaded(), () => {
			UserProfile u = loader.getResult();
			Destroy(loader);
			if (u == null) {
				string[] text = Messages.get(transform, "APEvent_Lobby_FriendSearch.NotFound", loader.uid).Split(',');
				DialogController.setActive(text, () => DialogController.setActive(false));
				return;
			}
			result.transform.Find("Label_name").GetComponent<UILabel>().text = u.nickname;
			result.transform.Find("Label_level").GetComponent<UILabel>().text = u.level.ToString();
			result.transform.Find("Label_id").GetComponent<UILabel>().text = TextConst.FRIENDLIST_1_2 + u.gameuserId;
			result.SetActive(true);
		});
	}
}
