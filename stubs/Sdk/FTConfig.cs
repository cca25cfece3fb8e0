// Stand-in for FTConfig, the install-tracking SDK call made at boot (Facebook install count):
// logged and answered "sent". Not the SDK itself.
public static class FTConfig
{
	public static void LogFacebookInstallCount() { UnityEngine.Debug.Log("FTConfig.LogFacebookInstallCount: sent"); }
}
