/*
 * Registers the created prefab with ActionTelopDefault under its name, before the base post-action
 * runs.
 */
using UnityEngine;

public class LPDTelop : LPDDefault {

	public override void preAction()
	{
		base.preAction();
	}
	
	public override void PostAction()
	{
		ActionTelopDefault.Add (newpref.name, newpref);

		base.PostAction();
	}
}
