/*
 * After the base post-action setup, gives every UILabel under the newly created prefab, inactive
 * ones included, the loader's default font wherever its ambigiousFont is unset. The other
 * overrides only call the base.
 */
using UnityEngine;

/// <summary>
/// Ambiguous Fontを設定した例
/// </summary>
public class ActioinsOfLPD_es1401 : ActionsOfLPDDefault {

	public override void PreAction()
	{
		base.PreAction();
	}
	
	public override void PostAction()
	{
		GameObject root = LPD.newpref;
		UILabel[] labels = root.transform.GetComponentsInChildren <UILabel> (true);

		if (0 < labels.Length)
		{
			for (int i = 0; i < labels.Length; i++) {
					
				if(labels[i].ambigiousFont == null)
				{
					labels[i].ambigiousFont = LoaderSetting.instance.getDefaultFont;
				}
			}
		}
		
		base.PostAction();
	}

	public override void OnLoad ()
	{
		base.OnLoad ();
	}
}
