/*
 * Applies one element's settings to a freshly created prefab. preAction builds the per-element
 * action object. Execute then runs its OnLoad, sets the transform, adds the fixed and listed
 * components, sends an optional message, tints a UISprite and ends with PostAction. preAction must
 * run before Execute, because Execute calls into actions. Subclasses override PostAction and call
 * the base first to add list-building or other steps.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Linq;

/// <summary>
/// 既定のデコレータ。位置・回転・拡大、コンポーネントの追加、SendMessage、スプライトの色を要素の通りにする
/// </summary>
public class LPDDefault : ILoadPrefabsDecorator
{
	// どの生成物にも付けるコンポーネント
	static readonly Type[] fix_components = { typeof(LPDPostAction_SetFont) };

	protected ActionsOfLPDDefault actions;

	public override void preAction ()
	{
		// When element.actions names no type, or reflection returns null, a plain
		// ActionsOfLPDDefault is used, so actions is not null after this.
		actions = ((element.actions != null) ? MyRefretion.createInstance<ActionsOfLPDDefault> (element.actions, null) : null) ?? new ActionsOfLPDDefault ();
		// This back-reference lets the action object reach this decorator.
		actions.LPD = this;
		actions.PreAction ();
	}

	public override ILoadPrefabsDecorator Execute (GameObject created)
	{
		// newpref is set first because every later step works on it.
		newpref = created;
		actions.OnLoad ();
		SetTransform ();
		AddComponentList ();
		if (element.SendMessage != null) {
			// 受け手は生成物自身か、その親(画面のイベントクラス)
			newpref.SendMessageUpwards (element.SendMessage, new LPDSendMessageTelegram (){ gameObject = newpref, Parameter = element.SendMessage_Parameter }, SendMessageOptions.DontRequireReceiver);
		}
		if (element.UISprite_Color != null && newpref.GetComponent<UISprite> () != null) {
			// The color needs at least three comma-separated values, read with '.' as the decimal
			// point whatever the device locale. For example, "1, 0.5, 0" gives (1, 0.5, 0, 1), and
			// a fourth value replaces the alpha of 1.
			float[] c = element.UISprite_Color.Split (',').Select (v => float.Parse (v.Trim (), CultureInfo.InvariantCulture)).ToArray ();
			newpref.GetComponent<UISprite> ().color = new Color (c [0], c [1], c [2], c.Length > 3 ? c [3] : 1f);
		}
		PostAction ();
		return this;
	}

	protected virtual void SetTransform ()
	{
		// Each part is applied only when the element gives it; the others keep the prefab's
		// values.
		if (element.position != null) { newpref.transform.localPosition = vector (element.position); }
		if (element.rotation != null) { newpref.transform.localEulerAngles = vector (element.rotation); }
		if (element.scale != null) { newpref.transform.localScale = vector (element.scale); }
	}

	protected virtual void AddComponentList ()
	{
		// The fixed components come before the element's own component.
		AddComponentFixList ();
		if (element.Component != null) {
			newpref.AddComponent (element.Component);
		}
	}

	protected void AddComponentFixList ()
	{
		foreach (Type t in fix_components) {
			// Every type in fix_components is added to each created object.
			newpref.AddComponent (t);
		}
	}

	public virtual void PostAction ()
	{
		actions.PostAction ();
	}

	protected static void Destroy (UnityEngine.Object o)
	{
		UnityEngine.Object.Destroy (o);
	}

	static Vector3 vector (string s)
	{
		// Only x, y and z of the parsed Vector4 are used; w is dropped.
		Vector4 v = MyRefretion.convertVector4 (s);
		return new Vector3 (v.x, v.y, v.z);
	}
}
