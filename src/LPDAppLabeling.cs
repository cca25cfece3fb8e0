/*
 * After the base adds its components, stores the parent object and the object of the first child
 * UILabel in AppLabeling's static fields.
 */
using UnityEngine;

public class LPDAppLabeling : LPDDefault
{
	public LPDAppLabeling() : base()
	{
	}
	
	protected override void AddComponentList()
	{
		base.AddComponentList();

		AppLabeling.effect_layerObject = parent_transform.gameObject;
		AppLabeling.effect_labelObject = newpref.GetComponentInChildren<UILabel>().gameObject;
	}
};
