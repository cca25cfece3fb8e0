// Stand-in for the in-app billing plugin (InAppPurchaseManager): it is set up and every purchase
// answers unpaid (only a test's own PayNextForTest makes the next one paid). Not the plugin itself.
public class InAppPurchaseManager
{
	static readonly InAppPurchaseManager instance = new InAppPurchaseManager();
	public static InAppPurchaseManager GetInstance() { return instance; }

	bool payNext;

	public void Setup(int gameId, string key) { UnityEngine.Debug.Log("InAppPurchaseManager.Setup " + gameId + ": billing answers unpaid"); }

	/// <summary>Billing is reachable (it answers every purchase, unpaid).</summary>
	public bool IsEnable { get { return true; } }

	/// <summary>Answers (paid, receipt): unpaid with no receipt, unless a test called PayNextForTest.</summary>
	public void Purchase(string productId, System.Action<bool, string> onResult)
	{
		bool paid = payNext;
		payNext = false;
		UnityEngine.Debug.Log("InAppPurchaseManager.Purchase " + productId + (paid ? ": paid (test)" : ": unpaid"));
		onResult(paid, paid ? "test-receipt-" + System.Guid.NewGuid().ToString("N") : null);
	}

	/// <summary>Tests only: the next Purchase answers paid. The game never calls this.</summary>
	public void PayNextForTest() { payNext = true; }
}
