/*
 * Lists the loaded quests whose part_id equals the part chosen in Lobby_Dungeon.currentData, one
 * row each with name, stamina and a clear mark.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// エリア選択ポップアップ：ダンジョンのタブで読んだマップのクエストのうち、選んだパートのものを並べる
/// 一行 (:item.{クエスト id:0000}) を押すとチーム選択へ (APEvent_Lobby_DungeonSubMenu)
/// </summary>
public class APEvent_Lobby_DungeonAreaSelectPopup : APEvent_Lobby_ChildBase
{
	public enum objectType
	{
		None,
	}

	void Start()
	{
		int part = LocationEntityBase<Lobby_Dungeon>.getInstance().currentData.current_part_id;
		GameObject template = transform.Find("UILayerNonCamera/UI_layout_quest_eventpart_sub/scroll_view/:extraPanel/item").gameObject;
		foreach (QuestListTrn q in ISettingGetter<JsonData_QuestListTrn, QuestListTrn>.GetAll().Values.Where(q => q.part_id == part)) {
			// The row name carries the id for APEvent_Lobby_DungeonSubMenu to parse back: quest 12
			// becomes :item.0012.
			GameObject item = FactoryPrefab.Create(template, string.Format(":item.{0:0000}", q.quest_id));
			item.SetActive(true);
			item.transform.Find("Label_name").GetComponent<UILabel>().text = q.name;
			item.transform.Find("Label_stamina").GetComponent<UILabel>().text = q.stamina.ToString();
			item.transform.Find("clear").gameObject.SetActive(q.cleared);
		}
		// Reposition runs once after all rows exist so the grid lays them out together.
		template.transform.parent.GetComponent<UIGrid>().Reposition();
	}

	protected override Type backState()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		return typeof(LLState_Lobby_Dungeon);
	}
}
