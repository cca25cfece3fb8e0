/*
 * Shows the chosen raid quest and a helper, and on entry starts the quest check with the main raid
 * deck. Start adds a LoadJsons_QuestCooper in Other mode. It queues a callback that runs once the
 * loader reports isLoaded, removes the loader and takes the first cooperator in the table. Entry
 * does nothing until that helper exists.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// 大乱闘のチーム選択：選んだボスと助っ人 (GetHelperList の先頭) を出し、出撃でレイドデッキの主催デッキで大乱闘を始める
/// </summary>
public class APEvent_Lobby_RaidBattleTeamSelect : APEvent_Lobby_RaidBattleBase
{
	public int loseSoul;	// 使う戦意 (画面の設定)

	QuestCooper helper;

	void Start()
	{
		transform.Find("Label_quest").GetComponent<UILabel>().text = selected.questName;
		LoadJsons_QuestCooper load = gameObject.AddComponent<LoadJsons_QuestCooper>();
		load.mMode = (int)LoadJsons_QuestCooper.eType.Other;
		QueboxCollection.createQueboxAndAddQue("RaidBattleTeamSelect.Helper", load.isLoaded, () => {
			Destroy(load);
			helper = QuestCooperGetter.GetAll().Values.FirstOrDefault();
			// this != null is false once the screen has been destroyed before the queued callback
			// runs. With no cooperator, the label keeps its prefab text.
			if (this != null && helper != null) { transform.Find("Label_helper").GetComponent<UILabel>().text = helper.gameuserId; }
		});
	}

	// 断られたら LLState_QuestCheck がこの画面のメッセージでダイアログを出す (ボスがもう居なければトップへ戻る)
	void Event_Select_Entry()
	{
		if (helper == null) { return; }
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		// If no raid deck has isMain set, deck id 0 is passed on.
		DeckData deck = ISettingGetter<JsonData_GetRaidDeckDataAll, DeckData>.GetAll().Values.FirstOrDefault(d => d.isMain);
		BackGroundFrame.additive_state = new LLState_QuestCheck(selected, deck != null ? deck.deckId : 0, loseSoul, helper);
	}

	protected override Type backState()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		return typeof(LLState_Lobby_RaidBattle);
	}
}
