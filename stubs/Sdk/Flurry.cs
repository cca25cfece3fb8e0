// Stand-in for the Flurry analytics SDK for Unity (Analytics.Flurry, Analytics.MonoSingleton<T>):
// calls are logged and answered "sent". Not the SDK itself.
using UnityEngine;

namespace Analytics
{
	/// <summary>One live component of T, on its own object kept across level loads.</summary>
	public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
	{
		static T instance;
		public static T Instance
		{
			get
			{
				if (!instance)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
					DontDestroyOnLoad(instance.gameObject);
				}
				return instance;
			}
		}
	}

	public class Flurry : MonoSingleton<Flurry>
	{
		public void StartSession(string apiKeyIOS, string apiKeyAndroid) { Debug.Log("Flurry.StartSession: sent"); }
		public void LogEvent(string eventName) { Debug.Log("Flurry.LogEvent " + eventName + ": sent"); }
	}
}
