/*
 * Forwards Unity's Awake, Start, Update and OnDestroy to virtual hooks that subclasses override,
 * and finds descendants by GameObject name. The lookups also search inactive objects and return
 * the first match in GetComponentsInChildren order, so with duplicate names the first one found
 * wins.
 */
using UnityEngine;

/// <summary>
/// UI 制御の基底。Awake/Start/Update/OnDestroy から各 *Controll を呼ぶ。
/// 子オブジェクトは名前で探す（非アクティブも含む）
/// </summary>
public class UIControllBase : MonoBehaviour
{
	void Awake() { awakeControll(); }
	void Start() { startControll(); }
	void Update() { updateControll(); }
	void OnDestroy() { destroyControll(); }

	protected virtual void awakeControll() { }
	protected virtual void startControll() { }
	protected virtual void updateControll() { }
	protected virtual void destroyControll() { }

	// 名前が childName の子孫にある T（無ければ null）
	protected T findMonoBehaviour<T>(string childName) where T : Component
	{
		// The object itself is searched too when it has a T.
		foreach (T c in GetComponentsInChildren<T>(true)) {
			if (c.gameObject.name == childName) { return c; }
		}
		return null;
	}

	protected T getWidget<T>(string childName) where T : UIWidget
	{
		return findMonoBehaviour<T>(childName);
	}

	protected T getWidgetContainer<T>(string childName) where T : Component
	{
		return findMonoBehaviour<T>(childName);
	}

	// ボタンの event ("onClick") に target.method を足す
	protected void AddEventTrigger(GameObject obj, MonoBehaviour target, string method, string eventName)
	{
		UIButton button = obj.GetComponent<UIButton>();
		// Other event names are ignored, and so are objects without a UIButton.
		if (button != null && eventName == "onClick") {
			EventDelegate.Add(button.onClick, new EventDelegate(target, method));
		}
	}

	protected void SetParent(GameObject obj, GameObject parent)
	{
		SetParent(obj, parent.transform);
	}

	protected void SetParent(GameObject obj, Transform parent)
	{
		obj.transform.parent = parent;
		// Setting parent keeps the world scale by changing localScale, so it is reset to one to
		// take on the parent's scale.
		obj.transform.localScale = Vector3.one;
	}
}
