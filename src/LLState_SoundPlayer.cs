/*
 * SoundPlayer state whose back button replaces it with a new LLState_BootFrame(true).
 */
using UnityEngine;

public class LLState_SoundPlayer : LLState_Base<SoundPlayer>
{
	public LLState_SoundPlayer() : base() { }

	public override void OnBackButton() {
		// 下位stateはstackにいれない
		BackGroundFrame.next_state = new LLState_BootFrame(true);
	}
}
