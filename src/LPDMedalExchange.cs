/*
 * Fills the medal exchange list after the default post-steps. For every exchangeable monster it
 * clones the grid/item template and shows the monster's name from MstMonster and its medal cost.
 * It then repositions the grid.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// メダル交換: 交換できるモンスター (LoadJsons_MedalId) ごとに grid/item を複製する (モンスターの名前, 必要なメダル)
/// </summary>
public class LPDMedalExchange : LPDDefault
{
	public override void PostAction()
	{
		base.PostAction();
		GameObject template = newpref.transform.Find("grid/item").gameObject;
		foreach (var m in ISettingGetter<JsonData, LoadJsons_MedalId.MedalId>.GetAll().Values) {
			GameObject item = FactoryPrefab.Create(template, "item_" + m.inventoryId);
			item.SetActive(true);
			// The monster name is looked up in MstMonster by inventoryId as a string key.
			item.transform.Find("Label_name").GetComponent<UILabel>().text = ISettingGetter<JsonData, MstMonster>.table(m.inventoryId.ToString()).name;
			item.transform.Find("Label_medal").GetComponent<UILabel>().text = m.medal.ToString();
		}
		// A single Reposition after all the clones lays out the whole grid.
		template.transform.parent.GetComponent<UIGrid>().Reposition();
	}
}
