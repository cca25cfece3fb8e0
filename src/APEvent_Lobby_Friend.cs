/*
 * Handles the friend menu buttons: each plays the accept sound, then either switches the lobby to
 * the friend list, notice, search or invite state, or sends a Facebook invite. Event_DeleteReview
 * hides this object only while the common review flag is set.
 */
using UnityEngine;

class APEvent_Lobby_Friend : APEvent_Lobby_ChildBase
{
	private void Event_Select_List()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		changeState ( typeof(LLState_Lobby_FriendList) );
	}
	private void Event_Select_Notice()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		changeState ( typeof(LLState_Lobby_FriendNotice) );		
	}
	private void Event_Select_Search()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		changeState ( typeof(LLState_Lobby_FriendSearch) );		
	}
	private void Event_Select_Invite()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		changeState ( typeof(LLState_Lobby_FriendInvite) );	
	}

	private void Event_Select_FBInvite()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		FacebookManager.facebookInvite ( "Play GBS!" );
	}
	/** 審査済み情報の削除 */
	private void Event_DeleteReview(){
		if(!MstDefinesGetter.GetCommon().review_bool) return;

		gameObject.SetActive(false);
	}
}
