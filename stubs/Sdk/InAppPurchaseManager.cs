// Stand-in for the in-app billing plugin (InAppPurchaseManager): it is set up and nothing is ever
// paid on this player. Not the plugin itself.
public class InAppPurchaseManager
{
	static readonly InAppPurchaseManager instance = new InAppPurchaseManager();
	public static InAppPurchaseManager GetInstance() { return instance; }

	public void Setup(int gameId, string key) { UnityEngine.Debug.Log("InAppPurchaseManager.Setup " + gameId + ": billing answers unpaid"); }
}
