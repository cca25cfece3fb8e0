/*
 * Turns incoming string messages into calls to the static delegates that FenneraSDK stores before
 * each request. Because the delegates are static, a new request replaces the callbacks of an
 * earlier one. Each handler does nothing while its delegate is null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Com.Fennera.SDK
{
	public class FenneraSDKCallbackHandler : MonoBehaviour
	{
		private static string JSON_KEY_CODE = "code";
		private static string JSON_KEY_MESSAGE = "message";

		public static PaymentCheckerListener.CheckIAPaymentReuslt _checkIAPaymentReusltCallback;
		public static PaymentRequestListener.OnComplete _onCompleteCallback;
		public static PaymentRequestListener.OnFail _onFailCallback;
		public static PaymentRequestListener.OnCancel _onCancelCallback;

		private void CheckIAPaymentReuslt(string message)
		{
			if(_checkIAPaymentReusltCallback != null)
			{
				// Splits a message of the form "flag:text": "1:done" gives (true, "done"), and any
				// other flag gives false.
				string[] array = message.Split(new char[]{':'});
				_checkIAPaymentReusltCallback("1".Equals(array[0]), array[1]);
			}
		}
		private void OnComplete(string data)
		{
			if(_onCompleteCallback != null)
			{
				_onCompleteCallback(Order.parseOrderJson(data));
			}
		}
		private void OnFail(string data)
		{
			if(_onFailCallback != null)
			{
			    try
			    {
			        Dictionary<string, object> recevier = Json.Deserialize(data) as Dictionary<string, object>;
			        // A parse error, a missing key or a failed cast all end in the catch, which
			        // reports -9999 with an empty message.
			        _onFailCallback((int)recevier[JSON_KEY_CODE], (string)recevier[JSON_KEY_MESSAGE]);
			    }
			    catch (Exception)
			    {
                    _onFailCallback(-9999, string.Empty);
			    }
			}
		}
		private void OnCancel()
		{
			if(_onCancelCallback != null)
			{
				_onCancelCallback();
			}
		}
	}
}
