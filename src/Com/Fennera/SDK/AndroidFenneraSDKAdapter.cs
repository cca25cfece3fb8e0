/*
 * Forwards SDK calls from C# to static methods of a Java class through Unity's Android bridge
 * classes. Setup has to run first: it reads the current activity from UnityPlayer, creates the
 * Java class handle and passes the activity to the Java setup method. Until then, each forwarding
 * method does nothing and SdkVersion returns an empty string.
 */
using UnityEngine;

namespace Com.Fennera.SDK
{
	public class AndroidFenneraSDKAdapter : FenneraSDKAdapter
	{
		private const string COM_UNITY3D_PLAYER_UNITYPLAYER = "com.unity3d.player.UnityPlayer";
		private const string COM_FENNERA_SDK_INTERNAL_FENNERASDKINTERNAL = "com.fennera.sdk.internal.FenneraSDKInternal";
		
		/// <summary>
		/// Null until Setup runs; every method checks it so that calls made before Setup never
		/// reach Java.
		/// </summary>
		private AndroidJavaClass _jc;
		public AndroidFenneraSDKAdapter() {}
		public void Setup()
		{
			// A second Setup call keeps the existing handle and skips the Java setup, so the Java
			// setup runs at most once per adapter.
			if(_jc == null)
			{
				using(AndroidJavaClass player = new AndroidJavaClass(COM_UNITY3D_PLAYER_UNITYPLAYER))
				{
		            using(AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
		            {
						_jc = new AndroidJavaClass(COM_FENNERA_SDK_INTERNAL_FENNERASDKINTERNAL);
						_jc.CallStatic("setup", activity, null);
		            }
		        }
			}
		}
        public string SdkVersion()
		{
			return _jc != null ? _jc.CallStatic<string>("sdkVersion") : string.Empty;
		}
		public void Init(string gameId, bool sandbox)
		{
			if(_jc != null)
			{
				_jc.CallStatic("init", gameId, sandbox);
			}
		}
		public void Debug(bool debug)
		{
			if(_jc != null)
			{
				_jc.CallStatic("debug", debug);
			}
		}
		public void CountUniqueLogin(string accId, string server)
		{
			if(_jc != null)
			{
				_jc.CallStatic("countUniqueLogin", accId, server);
			}
		}
		public void OpenInfoUI(string accId, string server, bool showCS)
		{
			if(_jc != null)
			{
				_jc.CallStatic("openInfoUI", accId, server, showCS);
			}
		}
		public void OpenCSUI(string accId, string server)
		{
			if(_jc != null)
			{
				_jc.CallStatic("openCSUI", accId, server);
			}
		}
		public void CheckInAppPayment(string orderId, string payload, string signature, string sku, string accId, string server, string objName)
		{
			if(_jc != null)
			{
				_jc.CallStatic("checkInAppPaymentUnity", orderId, payload, signature, sku, accId, server, objName);
			}
		}
		public void OpenAllPayment(string accId, string server, bool test, string objName)
		{
			if(_jc != null)
			{
				_jc.CallStatic("openAllPaymentUnity", accId, server, test, objName);
			}
		}
	}
}
