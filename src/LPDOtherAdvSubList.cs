/*
 * Builds the scene list for the chosen chapter once the cleared-quest list has loaded. PostAction
 * queues ListUp to run when the trajectory loader reports loaded. ListUp keeps the stories of the
 * selected chapter whose quest is cleared, and for each one adds a clone for every matching
 * AdvViewList entry. A click opens that scene as an additive VSequence state.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

/// <summary>
/// ストーリーの振り返り: 選んだ章 (LPDOtherAdvList.selected) のうちクリアしたクエスト (LoadJsons_TrajectoryList) の話ごとに、
/// 見られるシーン (AdvViewList の event_id が話の番号かクリアの +100) を grid/item の複製で出す (見出しは種類ごと)。
/// 押すとそのシーンを LLState_VSequence で再生する
/// </summary>
public class LPDOtherAdvSubList : LPDDefault
{
	/// <summary>
	/// The order follows AdvViewList.type: index 0 is the battle start, 1 the first win and 2 the
	/// epilogue.
	/// </summary>
	static readonly string[] titles = { TextConst.LPDOTHERADVSUBLIST_BATTLE_START, TextConst.LPDOTHERADVSUBLIST_FIRST_WIN, TextConst.LPDOTHERADVSUBLIST_EPILOGUE };

	public override void PostAction()
	{
		base.PostAction();
		// クリアしたクエストの一覧は画面と並んで読まれるので、読めてから並べる
		ILoadJsonUserNlib<JsonData, LoadJsons_TrajectoryList.Trajectory> trajectory = ILoadJsonUserNlib<JsonData, LoadJsons_TrajectoryList.Trajectory>.GetInstance();
		// The key carries this instance's hash code, so each list waits on its own queue entry.
		QueboxCollection.createQueboxAndAddQue("LPDOtherAdvSubList." + GetHashCode(), () => trajectory.isLoaded(), ListUp);
	}

	void ListUp()
	{
		// This is the set of quest ids with is_clear true; duplicate ids collapse into one.
		HashSet<string> cleared = new HashSet<string>(ISettingGetter<JsonData, LoadJsons_TrajectoryList.Trajectory>.GetAll().Values.Where(t => t.is_clear).Select(t => t.quest_id));
		IEnumerable<AdvSubList> subs = APEvent_Lobby_OtherAvdSelect.isEvent
			? ISettingGetter<JsonData, AdvSubList2>.GetAll().Values.Cast<AdvSubList>() : ISettingGetter<JsonData, AdvSubList>.GetAll().Values;
		GameObject template = newpref.transform.Find("grid/item").gameObject;
		// 話の番号はクエストの "{map:00}{part:00}{quest:000}" (VSequence.parseEventIdFromQuest)
		foreach (AdvSubList s in subs.Where(x => x.adv_index == LPDOtherAdvList.selected
				&& cleared.Contains(UtilityGame.GetQuestId(x.event_id / 100000, x.event_id / 1000 % 100, x.event_id % 1000)))) {
			// For story 102003, the scenes 102003 and 102103 both qualify.
			foreach (AdvViewList v in ISettingGetter<JsonData, AdvViewList>.GetAll().Values.Where(x => x.event_id == s.event_id || x.event_id == s.event_id + 100)) {
				GameObject item = FactoryPrefab.Create(template, "item_" + v.event_id);
				item.SetActive(true);
				// titles is indexed by v.type, so type must be 0, 1 or 2.
				item.transform.Find("Label_name").GetComponent<UILabel>().text = s.name + " " + titles[v.type];
				// The id is copied to a local so each click handler plays its own scene.
				int id = v.event_id;
				UIEventListener.Get(item).onClick = (go) => {
					SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
					BackGroundFrame.additive_state = new LLState_VSequence(id);
				};
			}
		}
		template.transform.parent.GetComponent<UIGrid>().Reposition();
	}
}
