/*
 * Quest mode chooser: story and event share the dungeon tab and differ only in
 * APEvent_Lobby_Dungeon.current_type, set before select, while coop opens its own tab.
 */
using System;

/// <summary>
/// クエスト選択 (ストーリー・イベント・協力)。選んだモードを PrevMode に残し、
/// クエストから戻った時にロビーがそこを開き直す
/// </summary>
public class APEvent_Lobby_QuestMode : APEvent_Lobby_ChildBase
{
	public enum eQuestMode { NONE, STORY, COOP, EVENT }

	public static eQuestMode PrevMode = eQuestMode.NONE;

	void Event_Select_Story()
	{
		APEvent_Lobby_Dungeon.current_type = APEvent_Lobby_Dungeon.eSingleType.STORY;
		select(eQuestMode.STORY, typeof(LLState_Lobby_Dungeon));
	}

	void Event_Select_Event()
	{
		APEvent_Lobby_Dungeon.current_type = APEvent_Lobby_Dungeon.eSingleType.EVENT;
		select(eQuestMode.EVENT, typeof(LLState_Lobby_Dungeon));
	}

	void Event_Select_Coop()
	{
		select(eQuestMode.COOP, typeof(LLState_Lobby_Coop));
	}

	void select(eQuestMode mode, Type t)
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		PrevMode = mode;
		// Here the information window is called before changeState, the reverse of
		// APEvent_Lobby.select.
		APEvent_Lobby_Home.callInformationWindow(t);
		changeState(t);
	}
}
