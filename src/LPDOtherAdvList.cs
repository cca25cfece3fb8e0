/*
 * Lists story chapters as clones of grid/item, using main or event chapters depending on
 * APEvent_Lobby_OtherAvdSelect.isEvent. A click stores the chapter index in the static selected
 * and switches the lobby to the scene list, which LPDOtherAdvSubList builds from that index.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

/// <summary>
/// ストーリーの振り返り: 章の一覧。生成物の grid/item を章 (本編 AdvList / イベント AdvList2) ごとに複製し、押すとその章のシーンの一覧へ
/// </summary>
public class LPDOtherAdvList : LPDDefault
{
	/// <summary>
	/// This field is shared with LPDOtherAdvSubList. It is set before the state change so the
	/// sub-list reads the chapter that was clicked.
	/// </summary>
	public static string selected;

	public override void PostAction()
	{
		base.PostAction();
		IEnumerable<AdvList> chapters = APEvent_Lobby_OtherAvdSelect.isEvent
			? ISettingGetter<JsonData, AdvList2>.GetAll().Values.Cast<AdvList>() : ISettingGetter<JsonData, AdvList>.GetAll().Values;
		GameObject template = newpref.transform.Find("grid/item").gameObject;
		foreach (AdvList c in chapters) {
			GameObject item = FactoryPrefab.Create(template, "item_" + c.index);
			item.SetActive(true);
			item.transform.Find("Label_name").GetComponent<UILabel>().text = TextConst.LPDOTHERADVLIST_1_2 + c.name;
			// The index is copied to a local so each click handler keeps its own chapter's value.
			string index = c.index;
			UIEventListener.Get(item).onClick = (go) => {
				SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
				selected = index;
				APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_OtherAdvSubList));
			};
		}
		// The grid is repositioned once, after every chapter has been added.
		template.transform.parent.GetComponent<UIGrid>().Reposition();
	}
}
