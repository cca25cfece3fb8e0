/*
 * Reacts only when the fader's Reset finishes: it queues a check that fires the same object's Out
 * once LoadBase no longer reports loading.
 */
using UnityEngine;

/// <summary>
/// フィルターが覆った(Reset の後)ら、ロードが終わるのを待ってフィルターを消す(Out)
/// </summary>
public class ADCLoadWaiter : IActionDelegater
{
	GameObject target;

	public ADCLoadWaiter (GameObject t)
	{
		target = t;
	}

	public override void postAction (string action)
	{
		if (action != "ActionOfReset") {
			return;
		}
		QueboxCollection.createQueboxAndAddQue ("ADCLoadWaiter." + target.GetHashCode (), () => !LoadBase.isLoading (), () => {
			if (target != null) {
				target.GetComponent<ACIFader> ().toActionOfOut ();
			}
		});
	}
}
