/*
 * Loads the scenes named by its UriElements additively, one per frame, after UriScenes.loadSetting
 * fills the elements in Start; the static helpers start async loads without waiting for them.
 */
using UnityEngine;
using System.Collections;

public class LoadScenes : LoadBase
{

	protected override void LoaderAwake(){
		
	}
	
	protected override void LoaderStart ()
	{
		UriScenes.loadSetting (this);
	}
	
	protected override IEnumerator ImplementLoad ()
	{
		
		if (elements == null) {
			yield break;
		}
		
		foreach (System.Collections.Generic.KeyValuePair<int, UriElement> item in elements.values) {
			
			LoadAdditive (item.Value.name);
			
			yield return true;
		}

	}
	
	public static void Load (string name)
	{
		Application.LoadLevelAsync (name);
	}

	public static void LoadAdditive (string name)
	{
		Application.LoadLevelAdditiveAsync (name);
	}

}
