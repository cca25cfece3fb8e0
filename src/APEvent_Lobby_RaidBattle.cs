/*
 * Each time the object is enabled it loads the raid list, deletes every old row beside the
 * template and builds one per boss; pressing a row stores that boss in the shared static selected
 * and opens team selection.
 */
using System;
using UnityEngine;

/// <summary>
/// 大乱闘のトップ：開くたびにボスの一覧 (GetRaidBattleList) を読み直して並べる。一行 (boss_{instanceId}) を押すとチーム選択へ
/// </summary>
public class APEvent_Lobby_RaidBattle : APEvent_Lobby_RaidBattleBase
{
	void OnEnable()
	{
		LoadJsons_GetRaidBattleList load = gameObject.AddComponent<LoadJsons_GetRaidBattleList>();
		GameObject template = transform.Find("boss_grid/item").gameObject;
		QueboxCollection.createQueboxAndAddQue("Lobby_RaidBattle.List", load.isLoaded, () => {
			Destroy(load);
			// A template destroyed while loading ends the callback.
			if (template == null) { return; }
			foreach (Transform c in template.transform.parent) {
				if (c.gameObject != template) { Destroy(c.gameObject); }
			}
			foreach (RaidBossInstanceInfo b in ISettingGetter<JsonData_GetRaidBattleList, RaidBossInstanceInfo>.GetAll().Values) {
				GameObject item = FactoryPrefab.Create(template, "boss_" + b.instanceId);
				item.SetActive(true);
				item.transform.Find("Label_name").GetComponent<UILabel>().text = b.questName;
				// Copied so each row's closure keeps its own boss.
				RaidBossInstanceInfo boss = b;
				UIEventListener.Get(item).onClick = (go) => {
					SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
					selected = boss;
					changeState(typeof(LLState_Lobby_RaidBattleTeamSelect));
				};
			}
			template.transform.parent.GetComponent<UIGrid>().Reposition();
		});
	}
}
