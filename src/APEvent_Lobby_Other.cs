/*
 * Other menu buttons: most go straight to their screen, inquiry opens as an added state, and
 * takeover first asks the server.
 */
using UnityEngine;

/// <summary>
/// その他メニューのボタン。引き継ぎは発行状況 (StartTakeover) を読んでから発行済み / 未発行の画面へ
/// </summary>
class APEvent_Lobby_Other : APEvent_Lobby_ChildBase
{
	private void Event_Select_NameModify()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		changeState(typeof(LLState_Lobby_OtherNameModify));
	}

	private void Event_Select_Serial()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		changeState(typeof(LLState_Lobby_OtherSerial));
	}

	private void Event_Select_AdvSelect()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		changeState(typeof(LLState_Lobby_OtherAdvSelect));
	}

	private void Event_Select_Inquiry()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		BackGroundFrame.additive_state = new LLState_Inquiry();
	}

	private void Event_Select_Takeover()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		var loader = gameObject.AddComponent<LoadJsons_StartTakeover>();
		// The loader's hash keeps each press in its own queue.
		QueboxCollection.createQueboxAndAddQue("Other.Takeover." + loader.GetHashCode(), () => loader.isLoaded(), () => {
			Destroy(loader);
			// A null result leaves the menu as it is. A null or empty takeover_id goes to the
			// unissued screen, any other to the issued one, which reads the same static result.
			if (LoadJsons_StartTakeover.result != null) {
				changeState(string.IsNullOrEmpty(LoadJsons_StartTakeover.result.takeover_id) ? typeof(LLState_Lobby_OtherIdUnissued) : typeof(LLState_Lobby_OtherIdIssued));
			}
		});
	}
}
