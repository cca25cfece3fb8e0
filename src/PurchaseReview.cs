using UnityEngine;

/// <summary>
/// レビュー審査かどうかによって表示項目を変える
/// </summary>
public class PurchaseReview : MonoBehaviour {
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() {
		// The btn_Law object must be in the scene at Start, or Find returns null and this throws.
		GameObject.Find("btn_Law").SetActive(!MstDefinesGetter.GetCommon().review_bool);
	}
}
