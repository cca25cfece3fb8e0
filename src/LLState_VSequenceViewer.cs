/*
 * VSequenceViewer state whose back button replaces it with a new LLState_BootFrame(true).
 */
using UnityEngine;




public class LLState_VSequenceViewer : LLState_Base<VSequenceViewer>
{
	public LLState_VSequenceViewer() : base() { 
	}

	public override void OnBackButton() {
		// 下位stateはstackにいれない
		BackGroundFrame.next_state = new LLState_BootFrame(true);
	}
}
