/*
 * Adds a loader for the payment history and waits on a named queue until it reports loaded. It
 * then clones the hidden grid/item template once per history entry, fills the date, name and price
 * labels, and lays out the grid once at the end.
 */
using System;
using LitJson;
using UnityEngine;

/// <summary>
/// 決済履歴 (GetPaymentHistoryList) を grid/item の複製で一行ずつ出す (日時, 商品名, 金額)
/// </summary>
public class PaymentHistoryItem : MonoBehaviour
{
	void Start()
	{
		var loader = gameObject.AddComponent<LoadJsons_GetPaymentHistoryList>();
		QueboxCollection.createQueboxAndAddQue("PaymentHistoryItem." + GetHashCode(), () => loader.isLoaded(), () => {
			// The callback can fire after this object is destroyed, and Unity's overloaded == then
			// reports this as null, so no rows are built.
			if (this == null) {
				return;
			}
			GameObject template = transform.Find("grid/item").gameObject;
			foreach (var kv in ISettingGetter<JsonData, LoadJsons_GetPaymentHistoryList.History>.GetAll()) {
				// date is seconds since the Unix epoch, converted to the device's local time zone
				// before its year, month, day, hour and minute are formatted.
				DateTime d = DateTimeOffset.FromUnixTimeSeconds(kv.Value.date).LocalDateTime;
				GameObject item = FactoryPrefab.Create(template, "item_" + kv.Key);
				item.SetActive(true);
				item.transform.Find("Label_date").GetComponent<UILabel>().text = string.Format(TextConst.PAYMENTHISTORYITEM_1_2, d.Year, d.Month, d.Day, d.Hour, d.Minute);
				item.transform.Find("Label_name").GetComponent<UILabel>().text = kv.Value.name;
				item.transform.Find("Label_price").GetComponent<UILabel>().text = kv.Value.price.ToString();
			}
			transform.Find("grid").GetComponent<UIGrid>().Reposition();
		});
	}
}
