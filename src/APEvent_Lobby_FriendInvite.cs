/*
 * Loads the invite data on Start and fills the code and count labels when it arrives; sharing
 * posts the code only once that result exists, so earlier presses do nothing.
 */
using System;
using UnityEngine;

/// <summary>
/// フレンド招待: 自分の招待コードと招待した人数 (GetInviteTopData) を出し、コードを Facebook でシェアする
/// </summary>
class APEvent_Lobby_FriendInvite : APEvent_Lobby_ChildBase
{
	LoadJsons_GetInviteTopData loader;

	protected override Type backState()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		return typeof(LLState_Lobby_Friend);
	}

	void Start()
	{
		loader = gameObject.AddComponent<LoadJsons_GetInviteTopData>();
		QueboxCollection.createQueboxAndAddQue("FriendInvite." + GetHashCode(), () => loader.isLoaded(), () => {
			// this == null is Unity's destroyed check, so a closed screen is not touched; a null
			// result leaves the labels unchanged.
			if (this == null || loader.result == null) {
				return;
			}
			transform.Find("Label_code").GetComponent<UILabel>().text = loader.result.invite_code;
			transform.Find("Label_count").GetComponent<UILabel>().text = loader.result.invite_count.ToString();
		});
	}

	private void Event_Select_Share()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		if (loader.result != null) {
			FacebookManager.facebookShare(loader.result.invite_code);
		}
	}
}
