/// <summary>
/// Purchase location that checks a product against limits before handing it to a PaymentControll
/// added in pre-action. StartPayment shows a dialog instead of buying when paid points would exceed
/// max_paid_point, or when the period total plus price exceeds the age limit. The age limit is
/// tier1 for under16 and tier2 for over16; other ages and a limit of 0 skip this check. It also
/// shows a dialog when payment is disabled or fails to start. Paid points and the static period
/// total come from the owner profile, then from each non-null payment result, which is reported to
/// the notification. Example: 4000 spent plus 1200 against tier1 5000 is refused.
/// </summary>
public class Purchase : LocationDefault<Purchase> {
	PaymentControll payment;
	int nowPaidPoint;
	object _collection = null;
	public static int PeriodPaymentPrice = 0;

	public Purchase() {
	}

	IPurchaseNotification notification;
	public void SetNotification(IPurchaseNotification obj) {
		notification = obj;
	}

	public void SetAge(PaymentControll.SelectAge age) {
		payment.Age = age;
	}

	public void StartPayment(PaymentProductData data) {
		PurchaseSetting set = ILoadJsonUserDefault<PurchaseSetting>.GetInstance().Get("0");

		if(nowPaidPoint + data.productData.item_quantity > set.max_paid_point) {
			showDialogOk("Purchase.LimitPaidPoint", ',', null);
			return;
		}

		int limit = 0;
		int price = PeriodPaymentPrice + data.productData.price;

		switch(payment.Age) {
			case PaymentControll.SelectAge.under16:
				limit = set.paid_limit_tier1;
				break;
			case PaymentControll.SelectAge.over16:
				limit = set.paid_limit_tier2;
				break;
			case PaymentControll.SelectAge.over20:
			default:
				break;
		}

		if(limit > 0 && price > limit) {
			// The message shows the amount already spent in the period, formatted with thousands
			// separators ("#,0" so that nothing spent shows 0).
			showDialogOk("Purchase.LimitPayment", '|', null, PeriodPaymentPrice.ToString("#,0"));
			return;
		}

		if(!payment.IsEnablePayment) {
			showDialogOk("Purchase.DisabledPayment", ',', null);
			return;
		}

		if(!payment.StartPayment(data, paymentCompleteDelegate)) {
			showDialogOk("Purchase.DisabledPayment", ',', null);
			return;
		}
	}

	public override void AutoComponentPreAction() {
		base.AutoComponentPreAction ();

		payment = gameObject.AddComponent<PaymentControll>();
		payment.messageTransform = transform;

		payment.SetDialogContentId(PaymentControll.DialogKey.start, "Purchase.StartPayment");
		payment.SetDialogContentId(PaymentControll.DialogKey.resume, "Purchase.ResumePayment");
		payment.SetDialogContentId(PaymentControll.DialogKey.bought, "Purchase.Bought");
		payment.SetDialogContentId(PaymentControll.DialogKey.boughtBonus, "Purchase.BoughtBonus");
		payment.SetDialogContentId(PaymentControll.DialogKey.failed, "Purchase.Failed");
		payment.SetDialogContentId(PaymentControll.DialogKey.complete, "Purchase.Complete");

		var profile = ParameterUserProfile.OwnerProfile;
		nowPaidPoint = profile.totalPaidPoint;
		PeriodPaymentPrice = profile.periodPaymentPrice;
	}

	public override bool AutoComponentPreActionFinished () {
		if(payment.IsProcessing)
			return false;
		return base.AutoComponentPreActionFinished ();
	}

	void paymentCompleteDelegate(int status, PaymentResult result) {
		if (result != null) {
			PeriodPaymentPrice = result.periodPaymentPrice;
			nowPaidPoint = result.paidPoint;
			if (notification != null) notification.updatePaidPoint(nowPaidPoint);
		}
	}

	void showDialogOk(string mesKey, char separator, System.Action callback, params object[] param) {
		var mes = Messages.get(transform, mesKey, param);
		callback = callback ?? delegate(){DialogController.setActive(false);};
		if (!string.IsNullOrEmpty(mes)) {
			var text = mes.Split(separator);
			DialogController.setActive (text, callback);
		}
	}

	protected override ILoadStreamUserCollection<Purchase> getLSUserCollectionClass() {
		return collection as ILoadStreamUserCollection<Purchase>;
	}

	object collection {
		get {
			if (_collection == null) {
				_collection = new LSUser_Purchase<Purchase>() {
					gameObject	= gameObject
				};
			}
			return _collection;
		}
	}
}

public class LSUser_Purchase<T>  : ILoadStreamUserCollection<T> {
	public LSUser_Purchase()
		:base(){
	}

	public override System.Type[] List() {
		return new System.Type[] {
			typeof(LoadJsons_PurchaseSetting)
		};
	}
}
