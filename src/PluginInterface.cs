/// <summary>
/// ネイティブプラグインの窓口。
/// Stand-in: the native (Android/iOS) plugin is not in this build; on this player every call only logs.
/// </summary>
public static class PluginInterface
{
	public static void Initialize ()
	{
		Debug.Log ("PluginInterface.Initialize (no native plugin)");
	}

	public static void VerifySSL (string host, byte[] certificate, bool check, bool rootcheck)
	{
		Debug.Log ("PluginInterface.VerifySSL {0} (no native plugin)", host);
	}

	public static void LaunchAppStore (string bundleIdentifier)
	{
		Debug.Log ("PluginInterface.LaunchAppStore {0} (no native plugin)", bundleIdentifier);
	}
}
