/*
 * Runs one stone purchase at a time. StartPayment shows a confirmation whose yes button calls pay,
 * which sets IsProcessing and asks the store plugin to buy. A paid purchase adds a receipt-check
 * loader and queues a wait on it. finish clears IsProcessing, applies the server's stone totals,
 * shows a result dialog and calls onComplete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 石の購入の流れ: 開始の確認 → 課金プラグイン (InAppPurchaseManager) → 支払い済みならレシートをサーバーで確かめる
/// (PaymentGoogle) → 結果のダイアログ → 完了コールバック (成功は 0 とサーバーの結果、失敗は status と null)。
/// ダイアログの文は messageTransform の画面の表から、SetDialogContentId で決めたキーで引く (タイトル,本文)
/// </summary>
public class PaymentControll : MonoBehaviour
{
	public enum SelectAge { under16, over16, over20 }
	public enum DialogKey { start, resume, bought, boughtBonus, failed, complete }

	public Transform messageTransform;
	public SelectAge Age { get; set; }
	Dictionary<DialogKey, string> contentIds = new Dictionary<DialogKey, string>();

	public bool IsEnablePayment { get { return InAppPurchaseManager.GetInstance().IsEnable; } }

	/// <summary>
	/// 支払いからサーバーの確認が終わるまで
	/// </summary>
	public bool IsProcessing { get; private set; }

	public void SetDialogContentId(DialogKey key, string id)
	{
		contentIds[key] = id;
	}

	public bool StartPayment(PaymentProductData data, Action<int, PaymentResult> onComplete)
	{
		// Returns false and shows no dialog while a purchase is running or the product data is
		// missing.
		if (IsProcessing || data == null || data.productData == null) {
			return false;
		}
		var p = data.productData;
		showDialog(DialogKey.start, new Dictionary<DialogController.selector, DialogController.Customize>() {
			{ DialogController.selector.yes, new DialogController.Customize() { text = TextConst.PAYMENTCONTROLL_OK, action = () => pay(p, onComplete) } },
			{ DialogController.selector.no, new DialogController.Customize() { text = TextConst.PAYMENTCONTROLL_CLOSE, action = () => DialogController.setActive(false) } },
		}, p.name, p.item_quantity, p.price);
		return true;
	}

	void pay(PaymentProductData.ProductData p, Action<int, PaymentResult> onComplete)
	{
		IsProcessing = true;
		DialogController.setActive(false, false);
		InAppPurchaseManager.GetInstance().Purchase(p.product_id, (paid, receipt) => {
			// 未払い (キャンセル・失敗) はサーバーに何も送らない
			if (!paid) {
				finish((int)ApiDataStatus.DataStatus.payment_failed, null, p, onComplete);
				return;
			}
			var check = gameObject.AddComponent<LoadJsons_PaymentGoogle>();
			check.product_id = p.product_id;
			check.receipt = receipt;
			QueboxCollection.createQueboxAndAddQue("PaymentControll." + receipt, () => check.isLoaded(), () => {
				PaymentResult result = check.getPaymentResult();
				// Here data_status comes first, and result_code is used only when data_status is
				// 0.
				int status = check.response_container.data_status != 0 ? check.response_container.data_status : check.response_container.result_code;
				Destroy(check);
				// Status 0 means success only when a result came back; otherwise it is the server
				// status, or payment_failed if that is also 0. For example, no result with both
				// codes 0 gives payment_failed.
				finish(result != null ? 0 : (status != 0 ? status : (int)ApiDataStatus.DataStatus.payment_failed), result, p, onComplete);
			});
		});
	}

	void finish(int status, PaymentResult result, PaymentProductData.ProductData p, Action<int, PaymentResult> onComplete)
	{
		IsProcessing = false;
		// 石はサーバーの値だけを反映する
		if (result != null) {
			// OwnerProfile must be set here; the server's totals replace the local values instead
			// of being added to them.
			ParameterUserProfile.OwnerProfile.totalPaidPoint = result.paidPoint;
			ParameterUserProfile.OwnerProfile.periodPaymentPrice = result.periodPaymentPrice;
		}
		showDialog(result != null ? DialogKey.bought : DialogKey.failed, new Dictionary<DialogController.selector, DialogController.Customize>() {
			{ DialogController.selector.submit, new DialogController.Customize() { text = TextConst.PAYMENTCONTROLL_CLOSE, action = () => DialogController.setActive(false) } },
		}, p.name, p.item_quantity, status);
		onComplete(status, result);
	}

	void showDialog(DialogKey key, Dictionary<DialogController.selector, DialogController.Customize> buttons, params object[] args)
	{
		string id;
		// A key with no registered id shows no dialog, but finish still calls onComplete.
		if (!contentIds.TryGetValue(key, out id)) {
			return;
		}
		// The message is split on commas into dialog parts, so the text itself must hold no extra
		// commas.
		DialogController.setActive(Messages.get(messageTransform, id, args).Split(','), buttons);
	}
}
