/*
 * Fills the mission list after the default post-steps. It clones the grid/item template for each
 * loaded mission, shows the mission's name and progress, and then repositions the grid.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// ミッション一覧: 読み込んだミッション (LoadJsons_MissionDetail) ごとに grid/item を複製する (名前, 進み具合/目標)
/// </summary>
public class LPDMissionList : LPDDefault
{
	public override void PostAction()
	{
		base.PostAction();
		GameObject template = newpref.transform.Find("grid/item").gameObject;
		foreach (var m in ISettingGetter<JsonData, LoadJsons_MissionDetail.MissionDetail>.GetAll().Values) {
			// Each clone is named "item_" plus the mission id.
			GameObject item = FactoryPrefab.Create(template, "item_" + m.mission_id);
			item.SetActive(true);
			item.transform.Find("Label_name").GetComponent<UILabel>().text = m.name;
			// For example, progress 3 with goal 10 shows "3/10".
			item.transform.Find("Label_progress").GetComponent<UILabel>().text = m.progress + "/" + m.goal;
		}
		template.transform.parent.GetComponent<UIGrid>().Reposition();
	}
}
