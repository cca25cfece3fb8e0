/*
 * Result-screen state: construction may advance the tutorial step, and its callback destroys
 * battle-only UI children of the QuestMainMenu object and switches the matching chat UI off for
 * matched quests.
 */
using UnityEngine;


public class LLState_QuestResult : LLState_Base<QuestResult>
{

	public LLState_QuestResult() 
	{
		Debug.Log( "LLState_QuestResult : construct --------------------------" );
		// チュートリアルの1戦目・2戦目に勝ったらチュートリアルのステップを進める
		if (Account.getTutorial.Step == 1 || Account.getTutorial.Step == (int)LobbyTutorialSystem.step.BREAK) Account.AddTutorialStep();
		this.callback += () =>
		{
			Debug.Log("LLState_QuestResult : callback");
			this.DeleteUnusedUI();
		};
	}
	
	private void DeleteUnusedUI()
	{
		// GameObject.Find returns null when QuestMainMenu is absent, and
		// transform.Find(...).gameObject throws when a child path is missing, so all five children
		// must exist.
		GameObject questMainRoot = GameObject.Find("QuestMainMenu");

		GameObject btlRoot = questMainRoot.transform.Find("UILayer/Panel/BattleUI").gameObject;
		GameObject.Destroy(btlRoot);
		
		GameObject aotRoot = questMainRoot.transform.Find("UILayer/Panel/AttackOrderList").gameObject;
		GameObject.Destroy(aotRoot);
		
		GameObject cboRoot = questMainRoot.transform.Find("UILayer/Panel/ComboCount").gameObject;
		GameObject.Destroy(cboRoot);
		
		GameObject ttbRoot = questMainRoot.transform.Find("UILayer/Panel/TotalBreakPointCount").gameObject;
		GameObject.Destroy(ttbRoot);
		
		GameObject aniRoot = questMainRoot.transform.Find("UILayer/Panel/AttackNavi").gameObject;
		GameObject.Destroy(aniRoot);

		if ( LocationEntityBase<Quest>.getInstance().matchingflg ) {
			WSMatchingBattleUI.chat_state = WSMatchingBattleUI.ChatState.CHAT_UI_OFF;
		}
	}

}
