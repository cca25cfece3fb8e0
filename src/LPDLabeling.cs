/*
 * After the base component setup, records the parent object and the first child label's object in
 * Labeling's static fields.
 */
using UnityEngine;

public class LPDLabeling : LPDDefault {

	protected override void AddComponentList ()
	{
		base.AddComponentList ();
		
		Labeling.effect_layerObject = parent_transform.gameObject;
		Labeling.effect_labelObject = newpref.GetComponentInChildren <UILabel> ().gameObject;
	}
}
