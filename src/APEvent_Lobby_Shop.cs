/*
 * Shop menu buttons. Purchase goes through ChangePurchase, medal exchange switches state and opens
 * that state's information window, and the law button shows law_url from the shop setting row
 * keyed "0" in a web view. Attach_ShopMenu builds the menu from the shop table.
 */
using LitJson;
using UnityEngine;

class APEvent_Lobby_Shop : APEvent_Lobby_ChildBase
{
	private void Event_Select_Purchase()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		ChangePurchase();
	}

	private void Event_Select_MedalExchange()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		changeState(typeof(LLState_Lobby_MedalExchange));
		APEvent_Lobby_Home.callInformationWindow(typeof(LLState_Lobby_MedalExchange));
	}

	private void Event_Select_Law()
	{
		SetOpenUrlWebView(ILoadJsonUserDefault<LoadJsons_LobbyShopSetting.LobbyShopSetting>.GetInstance().Get("0").law_url);
	}

	/// <summary>
	/// 読み込み時: 陳列リストの行ごとに args.gameObject の下の item を複製する (名前, 値段)
	/// </summary>
	private void Attach_ShopMenu(LPDSendMessageTelegram args)
	{
		GameObject template = args.gameObject.transform.Find("item").gameObject;
		foreach (var kv in ISettingGetter<JsonData, LoadJsons_LobbyShopMenu.ShopMenu>.GetAll()) {
			// Each clone is named item_ plus its shop_id. The template itself is left in place.
			GameObject item = FactoryPrefab.Create(template, "item_" + kv.Value.shop_id);
			item.SetActive(true);
			item.transform.Find("Label_name").GetComponent<UILabel>().text = kv.Value.name;
			item.transform.Find("Label_price").GetComponent<UILabel>().text = kv.Value.price.ToString();
		}
		// Reposition runs once after every clone is added, so the grid lays them all out in one
		// pass.
		args.gameObject.GetComponent<UIGrid>().Reposition();
	}
}
