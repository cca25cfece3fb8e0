/*
 * Base for components that run one of four coroutine actions at a time. Its setters return the
 * derived type so calls can chain. play stops the last action by name before starting the new one
 * and records it in action. preAction and postAction, called by derived coroutines, then report
 * that name to the delegater, if one is set.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// In / Out / Reset / Wait の四つのアクションをコルーチンで持つコンポーネントの基底。
/// toActionOf* は実行中のアクションを止めてから始める。T は派生クラス自身(メソッドチェーン用)
/// </summary>
public abstract class ActionCoroutineInprementBase<T> : MonoBehaviour where T : ActionCoroutineInprementBase<T>
{
	protected IActionDelegater delegater;
	protected float steptime;
	// 実行中(最後に始めた)アクション名
	public string action { get; private set; }

	protected abstract IEnumerator ActionOfWait ();
	protected abstract IEnumerator ActionOfIn ();
	protected abstract IEnumerator ActionOfOut ();
	protected abstract IEnumerator ActionOfReset ();

	public T setDelegater (IActionDelegater d)
	{
		delegater = d;
		// T is constrained to subclasses of this type, so the cast yields the derived component
		// for chaining.
		return this as T;
	}
	public T setStepTime (float t)
	{
		steptime = t;
		return this as T;
	}

	public T toActionOfWait () { return play ("ActionOfWait"); }
	public T toActionOfIn () { return play ("ActionOfIn"); }
	public T toActionOfOut () { return play ("ActionOfOut"); }
	public T toActionOfReset () { return play ("ActionOfReset"); }

	/// <summary>
	/// Unity finds the coroutine method by this string, so it must match the abstract method's name
	/// exactly.
	/// </summary>
	T play (string name)
	{
		if (action != null) {
			// Stopping by string only affects coroutines that were started by string, which is why
			// play starts them by name too.
			StopCoroutine (action);
		}
		action = name;
		StartCoroutine (name);
		return this as T;
	}

	protected void preAction ()
	{
		if (delegater != null) { delegater.preAction (action); }
	}
	protected void postAction ()
	{
		if (delegater != null) { delegater.postAction (action); }
	}
}
