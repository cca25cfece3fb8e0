/*
 * Builds the owned-monster grid. Each owned entry is joined with its master data, filtered, and
 * shown as a clone of a hidden template card. updateControll compares the cached dictionary with
 * the current one by reference, so replacing the table triggers a rebuild, but changes inside the
 * same dictionary do not. ListUpdate also refreshes the protected sets of inventory ids used in
 * normal and raid decks. Subclasses choose which cards appear through CheckFilter and wire each
 * card in CardBaseSetting.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 所持モンスターの一覧。grid の非表示の雛形 card_01 を複製して CheckFilter を通ったものを並べる。
/// 所持の表 (LoadJsons_LobbyMonster) が読み直されたら並べ直す
/// </summary>
public class TrnMonsterListBase : UIControllBase
{
	protected HashSet<string> DeckUseInventoryIds = new HashSet<string>();
	protected HashSet<string> RaidDeckUseInventoryIds = new HashSet<string>();

	UIGrid grid;
	GameObject card_origin;
	Dictionary<string, TrnMonster> shown;
	List<GameObject> cards = new List<GameObject>();

	protected override void awakeControll()
	{
		grid = getWidgetContainer<UIGrid>("grid");
		card_origin = grid.transform.Find("card_01").gameObject;
		// Hidden so the template never shows as a card; each clone is activated on its own.
		card_origin.SetActive(false);
	}

	protected override void updateControll()
	{
		if (shown != ISettingGetter<JsonData_LobbyMonster, TrnMonster>.GetAll()) {
			ListUpdate();
		}
	}

	public void ListUpdate()
	{
		shown = ISettingGetter<JsonData_LobbyMonster, TrnMonster>.GetAll();
		DeckUseInventoryIds = DeckIds(ISettingGetter<JsonData_GetDeckDataAll, DeckData>.GetAll());
		RaidDeckUseInventoryIds = DeckIds(ISettingGetter<JsonData_GetRaidDeckDataAll, DeckData>.GetAll());
		// Every earlier clone is destroyed before the new ones are made.
		foreach (GameObject c in cards) {
			Destroy(c);
		}
		cards.Clear();
		Dictionary<string, MstMonster> mst = ISettingGetter<JsonData, MstMonster>.GetAll();
		foreach (TrnMonster trn in shown.Values) {
			// An inventoryId with no master entry gets mst null, which the default CheckFilter
			// drops.
			MonsterJoin mj = new MonsterJoin() { trn = trn, mst = mst.ContainsKey(trn.inventoryId) ? mst[trn.inventoryId] : null };
			if (!CheckFilter(mj)) {
				continue;
			}
			GameObject obj = Instantiate(card_origin) as GameObject;
			SetParent(obj, grid.gameObject);
			// Naming each clone by userInventoryId keeps the names unique, for example card_123.
			obj.name = "card_" + trn.userInventoryId;
			obj.SetActive(true);
			cards.Add(obj);
			CardObjBase cardBase = new CardObjBase() { monsterJoin = mj, uiCardControll = obj.AddComponent<UICardControll>() };
			CardBaseSetting(ref cardBase);
		}
		// Asks the grid to lay out the new children.
		grid.repositionNow = true;
	}

	static HashSet<string> DeckIds(Dictionary<string, DeckData> decks)
	{
		HashSet<string> ids = new HashSet<string>();
		foreach (DeckData d in decks.Values) {
			// Decks without an id list are skipped; an id used in several decks appears only once.
			if (d.userInventoryIds != null) { ids.UnionWith(d.userInventoryIds); }
		}
		return ids;
	}

	// マスタの無いものは並べない
	protected virtual bool CheckFilter(MonsterJoin mj)
	{
		return mj.mst != null;
	}

	protected virtual void CardBaseSetting(ref CardObjBase cardBase)
	{
		UICardControll ucc = cardBase.uiCardControll;
		ucc.monsterJoin = cardBase.monsterJoin;
		ucc.mstMonster = cardBase.monsterJoin.mst;
		ucc.onClick = OnCardClick;
		ucc.onLongPress = OnCardLongPress;
	}

	protected virtual void OnCardClick(UICardControll ucc)
	{
	}

	protected virtual void OnCardLongPress(UICardControll ucc)
	{
	}
}
