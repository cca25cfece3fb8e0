/*
 * Every action finishes at once: in runs the pre and post hooks and then destroys this component,
 * out and reset only run the hooks, and wait does nothing.
 */
using UnityEngine;
using System.Collections;

class ACIAttatch : ActionCoroutineInprementBase<ACIAttatch> {
	
	protected override IEnumerator ActionOfWait()
	{
		yield break;
	}
	
	protected override IEnumerator ActionOfIn()
	{
		preAction ();
		postAction ();
		Destroy (this);
		yield break;
	}
	
	protected override IEnumerator ActionOfOut()
	{
		preAction ();
		postAction ();
		yield break;
	}

	protected override IEnumerator ActionOfReset()
	{
		preAction ();
		postAction ();
		yield break;
	}
}
