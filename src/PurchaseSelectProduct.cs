/*
 * Product selection screen that registers itself with the Purchase location during post-action.
 * Paid-point updates are then broadcast as setPaidPoint to this object and its children. Chosen
 * products are passed to Purchase with an accept sound.
 */
using UnityEngine;

public class PurchaseSelectProduct : LocationDefault<PurchaseSelectProduct>, IPurchaseNotification
{
	public bool isRefleshList;
	#region IPurchaseNotification
	void IPurchaseNotification.updatePaidPoint (int paidPoint) {
		gameObject.BroadcastMessage ("setPaidPoint", paidPoint, SendMessageOptions.DontRequireReceiver);
	}
	public override void AutoComponentPostAction() {
		Purchase purchase = LocationDefault<Purchase>.getInstance ();
		if (purchase != null) {
			purchase.SetNotification (this);
		}
		base.AutoComponentPostAction();
	}
	#endregion
	#region MessageProtocol <PANEL(purchase_select)>

	void OnStartPayment (PaymentProductData data) {
		Purchase purchase = LocationDefault<Purchase>.getInstance ();
		// When no Purchase instance exists, nothing happens, not even the sound.
		if (purchase != null) {
			AudioManager2.Instance.ReqSE ("se_Accept");
			purchase.StartPayment (data);
		}

	}
	#endregion
}
