using UnityEngine;

namespace Com.Fennera.SDK
{
	public class FenneraSDK : ScriptableObject
	{
		private static FenneraSDKAdapter _adapter = null;
		private const string LOGIN_SDK_NOT_SUPPORT = "Fennera SDK not support current platform!!";
		private const string CALLBACK_OBJ_NAME = "FenneraSDKCallback";        
		private static GameObject _callback;
		
		private static void _Init()
		{
			if(_adapter == null)
			{
				#if UNITY_EDITOR
				_adapter = new AndroidFenneraSDKAdapter();
				#elif UNITY_ANDROID
				_adapter = new AndroidFenneraSDKAdapter();
				#endif				
				_callback = new GameObject(CALLBACK_OBJ_NAME);
				_callback.AddComponent("FenneraSDKCallbackHandler");
			}
		}
		/// <summary>
        /// Setup FenneraSDK
        /// </summary>
        public static void Setup()
        {
			_Init();			
			if(_adapter == null)
			{
				UnityEngine.Debug.Log(LOGIN_SDK_NOT_SUPPORT);
			}
            else
            {
                _adapter.Setup();
            }
        }
		/// <summary>
        /// Get Sdk version.
        /// </summary>
        public static string SdkVersion()
        {
			if(_adapter == null)
			{
				UnityEngine.Debug.Log(LOGIN_SDK_NOT_SUPPORT);
				return string.Empty;
			}
			return _adapter.SdkVersion();
        }
		/// <summary>
        /// Init Fennera SDK.
        /// </summary>
        /// <param name="gameId">Your game id.</param>
        /// <param name="sandbox">Set server env.</param>
		public static void Init(string gameId, bool sandbox = true)
		{
			if(_adapter == null)
			{
				UnityEngine.Debug.Log(LOGIN_SDK_NOT_SUPPORT);
			}
			else
			{
				_adapter.Init(gameId, sandbox);
			}
		}
		/// <summary>
        /// If debug == true, print debug log.
        /// </summary>
        /// <param name="debug">debug mode.</param>
        public static void Debug(bool debug = false)
		{
			if(_adapter == null)
			{
				UnityEngine.Debug.Log(LOGIN_SDK_NOT_SUPPORT);
			}
			else
			{
				_adapter.Debug(debug);
			}
		}
		/// <summary>
        /// you can get the times that the user loged in everyday.
        /// </summary>
        /// <param name="accId">User id.</param>
        /// <param name="server">Server id.Set "1" forever.Cause there is no server id for now.</param>
        public static void CountUniqueLogin(string accId, string server = "1")
		{
			if(_adapter == null)
			{
				UnityEngine.Debug.Log(LOGIN_SDK_NOT_SUPPORT);
			}
			else
			{
				_adapter.CountUniqueLogin(accId, server);
			}
		}
		/// <summary>
        /// Open info UI.
        /// </summary>
        /// <param name="accId">User id.</param>
        /// <param name="server">Server id.Set "1" forever.Cause there is no server id for now.</param>
        /// <param name="showCS">IF true, then CS btn shows.</param>
        public static void OpenInfoUI(string accId, string server = "1", bool showCS = false)
		{
			if(_adapter == null)
			{
				UnityEngine.Debug.Log(LOGIN_SDK_NOT_SUPPORT);
			}
			else
			{
				_adapter.OpenInfoUI(accId, server, showCS);
			}
		}
		/// <summary>
        /// Open CS UI.
        /// </summary>
        /// <param name="accId">User id.</param>
        /// <param name="server">Server id.Set "1" forever.Cause there is no server id for now.</param>
        public static void OpenCSUI(string accId, string server = "1")
		{
			if(_adapter == null)
			{
				UnityEngine.Debug.Log(LOGIN_SDK_NOT_SUPPORT);
			}
			else
			{
				_adapter.OpenCSUI(accId, server);
			}
		}
		/// <summary>
        /// Check IN APP PURCHASE pay.
        /// </summary>
        /// <param name="orderId">Order id.</param>
        /// <param name="payload">Payload.</param>
        /// <param name="signature">Signature.</param>
        /// <param name="sku">Sku.</param>
        /// <param name="accId">Acc id.</param>
        /// <param name="server">Server. set "1"</param>
        /// <param name="callback">Call back with the check result.</param>
        public static void CheckInAppPayment(string orderId, string payload, string signature, string sku, string accId, string server, PaymentCheckerListener.CheckIAPaymentReuslt callback)		
		{
			if(_adapter == null)
			{
				UnityEngine.Debug.Log(LOGIN_SDK_NOT_SUPPORT);
			}
			else
			{
				FenneraSDKCallbackHandler._checkIAPaymentReusltCallback = callback;
				_adapter.CheckInAppPayment(orderId, payload, signature, sku, accId, server, CALLBACK_OBJ_NAME);
			}
		}
		/// <summary>
        /// Start to pay things.
        /// </summary>
        /// <param name="accId">User id.</param>
        /// <param name="server">Server. Set "1" forever.</param>
        /// <param name="test">Test mode.</param>
        /// <param name="completeCallback">Complete callback.</param>
        /// <param name="failCallback">Fail callback.</param>
        /// <param name="cancelCallback">Cancel callback</param>
        public static void OpenAllPayment(string accId, string server, bool test, PaymentRequestListener.OnComplete completeCallback, PaymentRequestListener.OnFail failCallback, PaymentRequestListener.OnCancel cancelCallback)
		{
			if(_adapter == null)
			{
				UnityEngine.Debug.Log(LOGIN_SDK_NOT_SUPPORT);
			}
			else
			{
				FenneraSDKCallbackHandler._onCompleteCallback = completeCallback;
				FenneraSDKCallbackHandler._onFailCallback = failCallback;
				FenneraSDKCallbackHandler._onCancelCallback = cancelCallback;
				_adapter.OpenAllPayment(accId, server, test, CALLBACK_OBJ_NAME);
			}
		}
	}
}
