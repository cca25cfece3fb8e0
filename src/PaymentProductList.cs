/*
 * Shows the owner's paid-point count at once, then waits on a queue until the product-list loader
 * finishes and clones grid/item for each product with its name and price. Each row's click sends
 * OnStartPayment upward with a PaymentProductData wrapping that row's product, so an ancestor
 * component handles the purchase.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 商品の一覧 (GetPaymentProductList)。grid/item を商品ごとに複製し、押すと OnStartPayment を上へ送る。
/// Label_paidPoint は有償石の数 (購入後は setPaidPoint で更新)
/// </summary>
public class PaymentProductList : MonoBehaviour
{
	void Start()
	{
		setPaidPoint(ParameterUserProfile.OwnerProfile.totalPaidPoint);
		var loader = gameObject.AddComponent<LoadJsons_GetPaymentProductList>();
		QueboxCollection.createQueboxAndAddQue("PaymentProductList." + GetHashCode(), () => loader.isLoaded(), () => {
			if (this == null) {
				return;
			}
			GameObject template = transform.Find("grid/item").gameObject;
			foreach (var kv in ISettingGetter<JsonData, PaymentProductData.ProductData>.GetAll()) {
				var data = new PaymentProductData() { productData = kv.Value };
				GameObject item = FactoryPrefab.Create(template, "item_" + kv.Key);
				item.SetActive(true);
				item.transform.Find("Label_name").GetComponent<UILabel>().text = data.productData.name;
				item.transform.Find("Label_price").GetComponent<UILabel>().text = data.productData.price.ToString();
				// data is a new local in each iteration, so each row's click lambda sends its own
				// product rather than the last one built.
				UIEventListener.Get(item).onClick = (go) => gameObject.SendMessageUpwards("OnStartPayment", data);
			}
			transform.Find("grid").GetComponent<UIGrid>().Reposition();
		});
	}

	void setPaidPoint(int paidPoint)
	{
		transform.Find("Label_paidPoint").GetComponent<UILabel>().text = paidPoint.ToString();
	}
}
