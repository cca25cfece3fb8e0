/*
 * Holds what the story or event dungeon lobby has selected (category key, part, quest, helper,
 * deck) plus maps from the lobby's object-type enums to scene GameObjects; it holds state only.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ダンジョン（ストーリー・イベント）ロビーでの選択中の内容と画面のオブジェクト
/// </summary>
[Serializable]
public class LobbyDungeonCurrent
{
	public string current_categ_index = "1";	// カテゴリ(マップ)のキー
	public Dictionary<string, QuestCategList> categories = new Dictionary<string, QuestCategList>();
	public int current_part_id, current_quest_id;
	public string current_quest_name;
	/// <summary>
	/// Stays null until a helper is chosen; the lobby tutorial waits for it to become non-null.
	/// </summary>
	public QuestCooper current_cooper;
	public int select_deck;
	public Dictionary<APEvent_Lobby_Dungeon.objectMainType, GameObject> listMainObject = new Dictionary<APEvent_Lobby_Dungeon.objectMainType, GameObject>();
	public Dictionary<APEvent_Lobby_Dungeon.objectType, GameObject> listObject = new Dictionary<APEvent_Lobby_Dungeon.objectType, GameObject>();
}
