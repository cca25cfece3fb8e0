/*
 * Runs once on Start. It gives every UILabel under this object, inactive ones included, the
 * default font wherever ambigiousFont is unset, then removes this component.
 */
using UnityEngine;

public class LPDPostAction_SetFont : MonoBehaviour {

	// Use this for initialization
	void Start () {

		UILabel[] labels = this.transform.GetComponentsInChildren <UILabel> (true);
		
		for(int i = 0; i < labels.Length; i++)
		{
			if(labels[i].ambigiousFont == null)
			{
				labels[i].ambigiousFont = LoaderSetting.instance.getDefaultFont;
			}
		}

		Destroy (this);
	}
}
