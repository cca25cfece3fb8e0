/*
 * After the base post-action, adds NGUIUtil_FitScreen to the newly created prefab.
 */
using UnityEngine;

public class LPDScreenFit : LPDDefault {

	public override void PostAction()
	{
		base.PostAction ();

		newpref.AddComponent <NGUIUtil_FitScreen> ();
	}
}
