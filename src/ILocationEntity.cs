/*
 * Base component for a loadable location. ProgressList holds handles that must all be gone before
 * loading counts as finished. It starts with a default handle that AutoComponentPostAction
 * removes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;


public abstract class ILocationEntity : MonoBehaviour {
	public List<object> ProgressList;

	protected ILocationEntity ()
	{
		ProgressList = new List<object>(){progress_hundle_default};
	}
	private static object progress_hundle_default = "ILocationEntity.default";
	abstract public string AutoComponentName ();
	abstract public void AutoComponentPreAction ();
	public Action OnMissingConfig = ()=>{};
	public Action OnLoadedConfig = ()=>{};
	public Action OnLoaded = ()=>{};
	public bool isProgressFinish{
		get{
			// Drops null entries and destroyed Unity objects, whose ToString gives "null", so a
			// handle whose owner is destroyed no longer blocks completion.
			ProgressList = ProgressList.Where(c=>c != null && c.ToString() != "null").ToList();//null oo ガーベジコレクション対応
			return (ProgressList.Count == 0);
		}
	}
	public virtual void AutoComponentPostAction ()
	{
		ProgressList.Remove(progress_hundle_default);
	}
	public virtual bool AutoComponentPreActionFinished ()
	{
		return true;
	}
	public abstract void repositionNow ();
}
