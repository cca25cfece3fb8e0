/*
 * Builds one row per coop sub-quest at Start, paired with its parent quest list; host or join
 * stores the choice in Lobby_Coop.currentData and CheckStartMenu.entryHost before moving to the
 * room screen.
 */
using System;
using UnityEngine;

/// <summary>
/// 協力クエストの一覧。クエストごとに部屋を作る (募集) か、募集中の部屋を探して入る (参加)
/// </summary>
public class APEvent_Lobby_CoopMatching : APEvent_Lobby_ChildBase
{
	public enum objectType
	{
		QuestList,
	}

	void Start()
	{
		Lobby_CoopMatching matching = LocationEntityBase<Lobby_CoopMatching>.getInstance();
		GameObject grid = transform.Find("grid").gameObject;
		// Registers the grid under QuestList so Lobby_CoopMatching can reach it.
		matching.listObject[objectType.QuestList] = grid;
		GameObject template = grid.transform.Find("item").gameObject;
		// 子 (クエスト) ごとに一行。親のマップとパートで始める
		foreach (QuestListSub sub in LoadJsons_CoopQuestListSub.GetInstance().GetAll().Values) {
			QuestDataCombine c = new QuestDataCombine() { list = LoadJsons_CoopQuestList.GetInstance().Get(sub.list_index), sub = sub };
			// A sub whose list_index has no parent entry gets no row.
			if (c.list == null) { continue; }
			GameObject item = FactoryPrefab.Create(template, "item_" + sub.index);
			item.SetActive(true);
			item.transform.Find("Label_part").GetComponent<UILabel>().text = c.list.name;
			item.transform.Find("Label_quest").GetComponent<UILabel>().text = sub.name;
			// c is declared inside the loop, so each button keeps its own quest pair; both buttons
			// call select and differ only in host.
			UIEventListener.Get(item.transform.Find("btn_host").gameObject).onClick = (go) => select(c, true);
			UIEventListener.Get(item.transform.Find("btn_join").gameObject).onClick = (go) => select(c, false);
		}
		grid.GetComponent<UIGrid>().Reposition();
	}

	// クエストを決めて部屋の画面へ。部屋を作るか入るかは CheckStartMenu が読む
	void select(QuestDataCombine c, bool host)
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		LobbyCoopCurrent cur = LocationEntityBase<Lobby_Coop>.getInstance().currentData;
		cur.current_quest = c.list;
		cur.current_questsub = c.sub;
		cur.changed_last_category = c;
		CheckStartMenu.entryHost = host;
		changeState(typeof(LLState_Lobby_CoopCheckStart));
	}

	protected override Type backState()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		return typeof(LLState_Lobby_Coop);
	}
}
