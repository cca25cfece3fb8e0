/*
 * Team selection: Start shows the chosen quest name and loads helpers of type Other; a helper-type
 * button reloads the list, each row selects its helper, and Entry starts the quest with the stored
 * category, part, quest, helper and deck.
 */
using System;
using UnityEngine;

/// <summary>
/// チーム選択画面（出撃ボタンに付く）。助っ人の一覧 (GetHelperList) から選び、出撃でクエストを始める
/// </summary>
public class APEvent_Lobby_DungeonTeamselect : APEvent_Lobby_ChildBase
{
	public enum objectType
	{
		None,
		btn_start,
	}

	bool isEntry;	// 開始の通信中（二重タップ防止）

	static LobbyDungeonCurrent current { get { return LocationEntityBase<Lobby_Dungeon>.getInstance().currentData; } }

	void Start()
	{
		transform.parent.Find("Label_quest").GetComponent<UILabel>().text = current.current_quest_name;
		loadHelpers(LoadJsons_QuestCooper.eType.Other);
	}

	// 助っ人の種類のボタン（ボタンの名前が eType）
	void Event_Select_HelperMode(GameObject btn)
	{
		// The button's name must be an eType name; Enum.Parse throws otherwise.
		loadHelpers((LoadJsons_QuestCooper.eType)Enum.Parse(typeof(LoadJsons_QuestCooper.eType), btn.name));
	}

	// 助っ人を読み直して並べ、最初の人を選んでおく
	void loadHelpers(LoadJsons_QuestCooper.eType mode)
	{
		// Cleared before loading so Entry is refused until the new list arrives and a helper is
		// picked.
		current.current_cooper = null;
		LoadJsons_QuestCooper load = gameObject.AddComponent<LoadJsons_QuestCooper>();
		load.mMode = (int)mode;
		GameObject template = transform.parent.Find("helper_grid/item").gameObject;
		QueboxCollection.createQueboxAndAddQue("DungeonTeamselect.Helper", load.isLoaded, () => {
			Destroy(load);
			if (template == null) { return; }
			foreach (Transform c in template.transform.parent) {
				if (c.gameObject != template) { Destroy(c.gameObject); }
			}
			foreach (QuestCooper h in QuestCooperGetter.GetAll().Values) {
				GameObject item = FactoryPrefab.Create(template, "helper_" + h.gameuserId);
				item.SetActive(true);
				item.transform.Find("Label_point").GetComponent<UILabel>().text = h.point.ToString();
				QuestCooper helper = h;
				UIEventListener.Get(item).onClick = (go) => selectHelper(helper);
				// Only the first helper in GetAll order is auto-selected, because that call sets
				// current_cooper.
				if (current.current_cooper == null) { selectHelper(h); }
			}
			template.transform.parent.GetComponent<UIGrid>().Reposition();
		});
	}

	void selectHelper(QuestCooper h)
	{
		current.current_cooper = h;
		transform.parent.Find("Label_helper").GetComponent<UILabel>().text = h.gameuserId;
	}

	/// 選んだクエスト・助っ人・デッキでクエストを始める。断られたら押し直せる
	public void Event_Select_Entry()
	{
		LobbyDungeonCurrent cur = current;
		// Refused while a request is in flight or when no helper is chosen.
		if (isEntry || cur.current_cooper == null) {
			return;
		}
		isEntry = true;
		// current_categ_index is parsed as an int here. The last argument clears isEntry when
		// LLState_QuestCheck invokes it, enabling the button again.
		BackGroundFrame.additive_state = new LLState_QuestCheck(int.Parse(cur.current_categ_index), cur.current_part_id, cur.current_quest_id
			, cur.current_cooper, cur.current_quest_name, cur.select_deck, () => { isEntry = false; });
	}

	protected override Type backState()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		return typeof(LLState_Lobby_DungeonAreaSelectPopup);
	}
}
