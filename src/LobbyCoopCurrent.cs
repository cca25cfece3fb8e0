/*
 * A serializable holder for the coop lobby's current selections, loaded lists and cached UI
 * objects. Lobby_Coop replaces it with a fresh instance in AutoComponentPostAction, which drops
 * any earlier state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LobbyCoopCurrent
{
	public QuestCooper current_cooper;
	public QuestCategList current_categ_event;
	/// <summary>
	/// The category index is a string key that starts at "1".
	/// </summary>
	public string current_categ_index = "1";
	/// <summary>
	/// These dictionaries start empty rather than null, so callers can add entries without a null
	/// check.
	/// </summary>
	public Dictionary<string, QuestCategList> categories = new Dictionary<string, QuestCategList>();
	public QuestLastInfo lastInfo;
	public Dictionary<APEvent_Lobby_Coop.objectMainType, GameObject> listMainObject = new Dictionary<APEvent_Lobby_Coop.objectMainType, GameObject>();
	public Dictionary<APEvent_Lobby_Coop.objectType, GameObject> listObject = new Dictionary<APEvent_Lobby_Coop.objectType, GameObject>();
	public UILabel current_categ_button;
	public QuestDataCombine changed_last_category;
	public QuestList current_quest;
	public QuestListSub current_questsub;
	public Dictionary<object, GameObject> CopyPanelStack = new Dictionary<object, GameObject>();
	public bool reload_quest_list;
	public int[] policyIds;

	public LobbyCoopCurrent()
	{
	}
}
