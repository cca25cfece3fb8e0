// Stand-in for the Fennera SDK's own side of Com.Fennera.SDK (the adapter interface, the payment
// listeners, Order and its Json). The Android bridge is never made on this player, so no payment is
// ever checked or completed here: billing answers unpaid. Not the SDK itself.
using System.Collections.Generic;

namespace Com.Fennera.SDK
{
	public interface FenneraSDKAdapter
	{
		void Setup();
		string SdkVersion();
		void Init(string gameId, bool sandbox);
		void Debug(bool debug);
		void CountUniqueLogin(string accId, string server);
		void OpenInfoUI(string accId, string server, bool showCS);
		void OpenCSUI(string accId, string server);
		void CheckInAppPayment(string orderId, string payload, string signature, string sku, string accId, string server, string objName);
		void OpenAllPayment(string accId, string server, bool test, string objName);
	}

	public class PaymentCheckerListener
	{
		public delegate void CheckIAPaymentReuslt(bool success, string message);
	}

	public class PaymentRequestListener
	{
		public delegate void OnComplete(Order order);
		public delegate void OnFail(int code, string message);
		public delegate void OnCancel();
	}

	public class Order
	{
		public Dictionary<string, object> data;
		public static Order parseOrderJson(string json)
		{
			return new Order { data = Json.Deserialize(json) as Dictionary<string, object> };
		}
	}

	/// <summary>The SDK's MiniJSON copy.</summary>
	public static class Json
	{
		public static object Deserialize(string json) { return Facebook.MiniJSON.Json.Deserialize(json); }
	}
}
