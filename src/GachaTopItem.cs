/*
 * awakeControll caches the name and price labels and the two buy buttons, then binds all four
 * buttons to private handlers by name. SetPage fills them from a PageData, hiding the button of a
 * missing half. Each handler sends a message up the hierarchy, with the page or the chosen
 * Gachasetting, so a parent must have a matching method.
 */
using UnityEngine;

/// <summary>
/// ガチャトップの1ページ：名前、1回・複数回の価格とボタン、排出一覧と説明のボタン。
/// ボタンは親 (gacha_top_menu) の APEvent_Lobby_Gasha・GachaTopMenu へ送る
/// </summary>
public class GachaTopItem : UIControllBase
{
	GachaTopMenu.PageData page;
	UILabel Label_name, Label_once, Label_more;
	GameObject btn_once, btn_more;

	protected override void awakeControll()
	{
		Label_name = getWidget<UILabel>("Label_name");
		Label_once = getWidget<UILabel>("Label_once");
		Label_more = getWidget<UILabel>("Label_more");
		btn_once = getWidgetContainer<UIButton>("btn_once").gameObject;
		btn_more = getWidgetContainer<UIButton>("btn_more").gameObject;
		AddEventTrigger(btn_once, this, "OnOnce", "onClick");
		AddEventTrigger(btn_more, this, "OnMore", "onClick");
		AddEventTrigger(getWidgetContainer<UIButton>("btn_detail").gameObject, this, "OnDetail", "onClick");
		AddEventTrigger(getWidgetContainer<UIButton>("btn_info").gameObject, this, "OnInfo", "onClick");
	}

	// null はページ無し（隠す）
	public void SetPage(GachaTopMenu.PageData data)
	{
		page = data;
		gameObject.SetActive(data != null);
		if (data == null) {
			return;
		}
		// Uses the single-pull name, else the multi-pull one, so a page needs at least one of the
		// two.
		Label_name.text = (data.onceGacha ?? data.moreGacha).name;
		btn_once.SetActive(data.onceGacha != null);
		btn_more.SetActive(data.moreGacha != null);
		// Costs are shown as text, and a missing half leaves its price empty.
		Label_once.text = (data.onceGacha != null) ? data.onceGacha.cost.ToString() : string.Empty;
		Label_more.text = (data.moreGacha != null) ? data.moreGacha.cost.ToString() : string.Empty;
	}

	void OnOnce()
	{
		gameObject.SendMessageUpwards("Event_Select_Lottery", page.onceGacha);
	}

	void OnMore()
	{
		gameObject.SendMessageUpwards("Event_Select_Lottery", page.moreGacha);
	}

	void OnDetail()
	{
		gameObject.SendMessageUpwards("OpenDetail", page);
	}

	// ガチャの種類ごとの説明：ポイント、チケット、石（ショップへ）
	void OnInfo()
	{
		// "Point" and "Ticket" go to their own screens; any other type, null included, falls to
		// the stone shop.
		Gachasetting s = page.onceGacha ?? page.moreGacha;
		switch (s.GachaType) {
		case "Point":
			gameObject.SendMessageUpwards("Event_Select_Friend_Point");
			break;
		case "Ticket":
			gameObject.SendMessageUpwards("Event_Select_Ticket", s);
			break;
		default:
			gameObject.SendMessageUpwards("Event_Select_StoneShop");
			break;
		}
	}

	// チュートリアル：1回引くボタン
	public void OnTutorialButtonOnce()
	{
		// Lets tutorial code run the single pull as if its button had been pressed.
		OnOnce();
	}
}
