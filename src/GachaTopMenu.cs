/*
 * ReloadGachaTopMenu builds one page per groupId from all Gachasetting rows, in ascending group
 * order, and chooses the left page. View fills the two GachaTopItem slots and the prev and next
 * buttons from top. OnPrev and OnNext move top by one spread of two pages, and OpenDetail clones
 * the hidden detail template for a single page.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ガチャトップのメニュー。ガチャ一覧を groupId ごとのページ（1回・複数回）にして、
/// page_left・page_right の GachaTopItem に2ページずつ出す。APEvent_Lobby_Gasha と同じオブジェクトに付く
/// </summary>
public class GachaTopMenu : UIControllBase
{
	public class PageData
	{
		public int gachaId = -1;	// 排出一覧のガチャ
		public GetGachaPrizeList gachaPrizeList;	// 読んだ排出一覧
		public Gachasetting onceGacha;
		public Gachasetting moreGacha;
	}

	List<PageData> pages = new List<PageData>();
	int top = 0;	// 左のページ
	GachaTopItem[] items;
	GameObject btn_prev, btn_next, detail_origin;

	protected override void awakeControll()
	{
		items = new GachaTopItem[] { findMonoBehaviour<GachaTopItem>("page_left"), findMonoBehaviour<GachaTopItem>("page_right") };
		btn_prev = getWidgetContainer<UIButton>("btn_prev").gameObject;
		btn_next = getWidgetContainer<UIButton>("btn_next").gameObject;
		AddEventTrigger(btn_prev, this, "OnPrev", "onClick");
		AddEventTrigger(btn_next, this, "OnNext", "onClick");
		// 排出一覧のポップアップ（非表示の雛形を複製する）
		detail_origin = findMonoBehaviour<GachaTopDetail>("gacha_detail").gameObject;
	}

	protected override void startControll()
	{
		ReloadGachaTopMenu();
	}

	// ガチャタブに切り替えた時（APEvent_Lobby_Gasha.Event_Select_Update）
	void GachaSettingUpdate()
	{
		ReloadGachaTopMenu();
	}

	public void ReloadGachaTopMenu()
	{
		SortedDictionary<int, PageData> group = new SortedDictionary<int, PageData>();
		foreach (Gachasetting s in ISettingGetter<JsonData_Gachasetting, Gachasetting>.GetAll().Values) {
			// The first row seen for a group sets the page's gachaId.
			if (!group.ContainsKey(s.groupId)) { group[s.groupId] = new PageData() { gachaId = s.gachaId }; }
			// A dischargeNumber of 1 fills the single pull and anything else the multi pull; a
			// later row of the same kind overwrites the earlier one.
			if (s.dischargeNumber == 1) { group[s.groupId].onceGacha = s; } else { group[s.groupId].moreGacha = s; }
		}
		pages = new List<PageData>(group.Values);
		// バナー等で選ばれたグループのページを出す
		int index = new List<int>(group.Keys).IndexOf(APEvent_Lobby_Gasha.m_groupId);
		// Example: groups 10, 20, 30, 40 and 50 with m_groupId 40 give index 3, so top is 3 - 3 %
		// 2 = 2, showing 30 on the left and 40 on the right; a group that is not found gives 0.
		top = (index < 0) ? 0 : index - index % items.Length;
		View();
	}

	void View()
	{
		for (int i = 0; i < items.Length; i++) {
			// A slot beyond the last page gets null and is hidden.
			items[i].SetPage((top + i < pages.Count) ? pages[top + i] : null);
		}
		btn_prev.SetActive(top > 0);
		// Example: with 5 pages and top at 4, 4 + 2 < 5 is false, so next is hidden.
		btn_next.SetActive(top + items.Length < pages.Count);
	}

	void OnPrev()
	{
		// The prev and next buttons are hidden at the ends, so clicks keep top inside the page
		// list.
		top -= items.Length;
		View();
	}

	void OnNext()
	{
		top += items.Length;
		View();
	}

	// 排出一覧を開く（GachaTopItem から）
	void OpenDetail(PageData page)
	{
		GameObject obj = Instantiate(detail_origin) as GameObject;
		// The copy gets the template's parent, so it sits where the template does.
		SetParent(obj, detail_origin.transform.parent);
		obj.SetActive(true);
		obj.GetComponent<GachaTopDetail>().SetParam(page);
	}
}
