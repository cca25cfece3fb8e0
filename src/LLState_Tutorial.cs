/*
 * Tutorial state: it enables the outside frame when constructed and requests the main loop BGM
 * with its intro when callback runs.
 */
using UnityEngine;


public class LLState_Tutorial : LLState_Base<Tutorial>
{
	public LLState_Tutorial()
	{
		Debug.Log( "LLState_Tutorial : construct --------------------------" );
		// アウトサイドフレームの挙動制御を許可する
		OutSideFrameControll.FrameEnable = true;
		this.callback += () =>
		{
			Debug.Log( "LLState_Tutorial : callback" );
			SystemBase<AudioManager2>.Instance.ReqBGM( "bgm_Main_loop", true, "bgm_Main_into" );
		};
	}
}
