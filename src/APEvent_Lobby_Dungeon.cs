/*
 * Story and event quest tab. Event_Select_ChangeCategory reloads the merged categories, keeps
 * those matching current_type and hands them to showCategories, which builds a button per category
 * under MapAnchor; the chosen category index then drives showMap, which loads that map's quests
 * and builds one spot per distinct part. State lives in Lobby_Dungeon.currentData, so the public
 * static members return null or do nothing while that screen is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ストーリー・イベントのクエストのタブ (IAPEvent_Lobby_Dungeon が付ける)。
/// 画面の部品とマップ (カテゴリ) は Lobby_Dungeon.currentData に持つ。画面がなければ何もしない
/// </summary>
public class APEvent_Lobby_Dungeon : APEvent_Lobby_ChildBase
{
	public enum eSingleType { STORY, EVENT }
	public enum objectMainType { MapAnchor, ChangePart, Map_BG }
	public enum objectType { None }

	/// <summary>
	/// Set by APEvent_Lobby_QuestMode before the tab opens; read when categories are filtered.
	/// </summary>
	public static eSingleType current_type = eSingleType.STORY;

	static LobbyDungeonCurrent current
	{
		get {
			Lobby_Dungeon dungeon = LocationEntityBase<Lobby_Dungeon>.getInstance();
			return dungeon != null ? dungeon.currentData : null;
		}
	}

	public static Dictionary<objectMainType, GameObject> listMainObject
	{
		get { return current != null ? current.listMainObject : null; }
	}

	/// <summary>
	/// 開いていたパネル (listObject) を閉じる
	/// </summary>
	public static void panelReset()
	{
		if (current == null) { return; }
		foreach (GameObject go in current.listObject.Values) {
			if (go != null) { go.SetActive(false); }
		}
	}

	/// <summary>
	/// マップ (カテゴリ) を読み直し、今のモード (current_type) のものを currentData.categories に入れる
	/// </summary>
	public static void Event_Select_ChangeCategory()
	{
		Lobby_Dungeon dungeon = LocationEntityBase<Lobby_Dungeon>.getInstance();
		if (dungeon == null) { return; }
		QuestCategTrn.LoadToQuestListMerge(dungeon.gameObject, () => {
			// Checked again because the screen can be gone when loading finishes; Unity's ==
			// reports a destroyed object as null.
			if (dungeon == null) { return; }
			dungeon.currentData.categories = QuestCategTrn.mergeMaster()
				.Where(c => c.Value.isEvent == (current_type == eSingleType.EVENT)).ToDictionary(c => c.Key, c => c.Value);
			showCategories(dungeon.currentData);
		});
	}

	// 初めてタブを開いた時は changeState の時点で画面がまだないので、読み込んだ時にも出す
	void Start()
	{
		Event_Select_ChangeCategory();
	}

	// マップ (カテゴリ) のボタンを MapAnchor に並べて今のマップを出す。ボタンでマップを切り替える
	static void showCategories(LobbyDungeonCurrent cur)
	{
		GameObject anchor;
		if (!cur.listMainObject.TryGetValue(objectMainType.MapAnchor, out anchor) || anchor == null) { return; }
		// If the remembered index is not among the filtered categories, the first key is taken;
		// with zero categories the old index stays.
		if (!cur.categories.ContainsKey(cur.current_categ_index) && cur.categories.Count > 0) {
			cur.current_categ_index = cur.categories.Keys.First();
		}
		// Earlier buttons are removed so repeated reloads do not stack rows.
		GameObject template = clearList(anchor.transform.Find("item").gameObject);
		foreach (QuestCategList categ in cur.categories.Values) {
			GameObject item = FactoryPrefab.Create(template, "categ_" + categ.index);
			item.SetActive(true);
			item.transform.Find("Label_name").GetComponent<UILabel>().text = categ.name;
			// Copied to a local so each button's closure keeps its own index.
			string index = categ.index;
			UIEventListener.Get(item).onClick = (go) => {
				SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
				cur.current_categ_index = index;
				showMap(cur);
			};
		}
		showMap(cur);
	}

	// 今のマップのクエスト (GetQuestList) を読み、パートごとの場所 page_{マップ}/spot_{パート}/spot を出す
	static void showMap(LobbyDungeonCurrent cur)
	{
		Lobby_Dungeon dungeon = LocationEntityBase<Lobby_Dungeon>.getInstance();
		// The index is a string key and int.Parse throws if it is not numeric; a map id of 3 names
		// the page page_03.
		int map = int.Parse(cur.current_categ_index);
		LoadJsons_QuestListTrn load = dungeon.gameObject.AddComponent<LoadJsons_QuestListTrn>();
		load.map_id = map;
		GameObject template = dungeon.transform.Find("UILayerNonCamera/Panel/MapRoot/:Loader/:Item/scrollview/grid/page").gameObject;
		QueboxCollection.createQueboxAndAddQue("Lobby_Dungeon.QuestList", load.isLoaded, () => {
			Destroy(load);
			if (template == null) { return; }
			// Only one page exists at a time, since clearList deletes older pages beside the
			// template first.
			GameObject page = FactoryPrefab.Create(clearList(template), string.Format("page_{0:00}", map));
			page.SetActive(true);
			GameObject spot = page.transform.Find("spot").gameObject;
			// Parts come from every loaded quest and are deduplicated, so quests in parts 1, 1 and
			// 2 give spot_01 and spot_02.
			foreach (int part in ISettingGetter<JsonData_QuestListTrn, QuestListTrn>.GetAll().Values.Select(q => q.part_id).Distinct()) {
				FactoryPrefab.Create(spot, string.Format("spot_{0:00}", part)).SetActive(true);
			}
		});
	}

	// 一覧の見本 (template) 以外を消す
	static GameObject clearList(GameObject template)
	{
		foreach (Transform c in template.transform.parent) {
			if (c.gameObject != template) { Destroy(c.gameObject); }
		}
		return template;
	}

	// 戻るとクエスト選択
	protected override Type backState()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		return typeof(LLState_Lobby_QuestMode);
	}

	// 画面の部品を登録する。パラメータは objectMainType の名前
	void Attach_MainObject(LPDSendMessageTelegram args)
	{
		current.listMainObject[(objectMainType)Enum.Parse(typeof(objectMainType), args.Parameter)] = args.gameObject;
	}
}
