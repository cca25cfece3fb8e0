/*
 * Waits on a queue for the present-box loader, then clones scroll_view/grid/item once per present
 * in the order the settings values enumerate, naming clones item_0000, item_0001 and so on. Each
 * clone gets a PresentListItem that fills its labels, and the grid is repositioned once at the
 * end.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// プレゼントボックスの一覧 (GetPresentBoxData)。scroll_view/grid/item を item_0000 から順に複製し PresentListItem を付ける
/// </summary>
public class PresentBox : MonoBehaviour
{
	void Start()
	{
		var loader = gameObject.AddComponent<LoadJsons_GetPresentBoxData>();
		QueboxCollection.createQueboxAndAddQue("PresentBox." + GetHashCode(), () => loader.isLoaded(), () => {
			if (this == null) {
				return;
			}
			GameObject template = transform.Find("scroll_view/grid/item").gameObject;
			int i = 0;
			foreach (var p in ISettingGetter<JsonData, LoadJsons_GetPresentBoxData.Present>.GetAll().Values) {
				GameObject item = FactoryPrefab.Create(template, string.Format("item_{0:0000}", i++));
				item.SetActive(true);
				item.AddComponent<PresentListItem>().SetPresent(p);
			}
			transform.Find("scroll_view/grid").GetComponent<UIGrid>().Reposition();
		});
	}
}
