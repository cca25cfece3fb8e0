/*
 * Loads a list of UriElements as prefabs and reports progress to the scene's ILocationEntity.
 * Awake finds that entity and adds this object to its ProgressList, Start fills elements through
 * UriPrefabs.loadSetting, and ImplementLoad runs Execute over all element values. Includes and
 * child content spawn nested LoadPrefabs objects under a result object that inherit the limiter,
 * location and configuration. Progress is counted from LoadResult, and startQue_LoadPrefabRoot
 * queues removal from ProgressList and self-destruction once every element has finished.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

public partial class LoadPrefabs : LoadBase
{
	public string basedirectory;
	public string decorator;

	public string assetbundle;

	public XmlElement childnode;
	public string include_parameter;
	public XmlDocument custom_configure;

	public LoadPrefabs parent;
	public ILocationEntity location_component;

	/// <summary>
	/// One entry per element; isProgressFinish counts the entries marked finished.
	/// </summary>
	Dictionary<object, LoadResultFormat> LoadResult = new Dictionary<object, LoadResultFormat> ();
	/// <summary>
	/// The default limiter never limits.
	/// </summary>
	Func<LoadPrefabs, bool> customlimiter = loader => false;
	
	static object hundler = new object();
	
	class LoadResultFormat{
		public GameObject gameObject;
		public bool finished;
	}

	public bool isProgressFinish{
		get{
			// For example, 3 elements with 3 finished results gives true, as does a null element
			// list.
			return elements == null || elements.values.Count <= (LoadResult
				.Where (c => c.Value.finished)
				.Count ()
			);
		}
	}
	
	public LoadPrefabs setCustomLimier (Func<LoadPrefabs, bool> func)
	{
		customlimiter = func;
		return this;
	}

	public LoadPrefabs setChildnodeFromIndex(string index){
		UriPrefabs.setChildnodeFromIndex (this, index);
		return this;
	}
	
	public LoadPrefabs setCustomConfigure(string filename){
		custom_configure = FactoryUriList.get (filename);
	    return this;
	}
	
	protected override void LoaderAwake(){
		if(location_component == null){
			// The entity is searched on the root transform only if none was assigned, as
			// executeInclude and executeChildcontent do.
			location_component = transform.getRootTransform().GetComponent(typeof(ILocationEntity)) as ILocationEntity;
		}

		// Without a location entity there is no progress list to report to, so the loader removes
		// itself.
		if (location_component == null) {
			Destroy (gameObject);
			return;
		}


		location_component.ProgressList.Add (gameObject);
	}

	protected override void LoaderStart ()
	{
		UriPrefabs.loadSetting (this, parent);
	}
	
	protected override IEnumerator ImplementLoad ()
	{
		// With nothing to load, the loader leaves the progress list and destroys itself so it
		// cannot hold progress open.
		if (elements == null) {
            Debug.Log("loader.destroy parent:{0}", gameObject.transform.parent);
			location_component.ProgressList.Remove (gameObject);
			Destroy (gameObject);
			yield break;
		}

		StartCoroutine (Execute (elements.values.Values.ToArray ()));
	}

	LoadPrefabs executeInclude(UriElement element, GameObject result, LoadPrefabs _include){
		GameObject load = new GameObject (":include");
		load.transform.parent = result.transform;
		LoadPrefabs app = load.AddComponent<LoadPrefabs> ();
		// An include takes its child node from, and parents itself to, the given include loader,
		// whereas executeChildcontent uses the passed node and this loader.
		app.childnode = _include.childnode;
		app.parent = _include;
		app.include_parameter = element.include_parameter;
		app.customlimiter = customlimiter;
		app.location_component = location_component;
        app.custom_configure = custom_configure;
		return app;
	}
	
	LoadPrefabs executeChildcontent(UriElement element, GameObject result, XmlElement childcontent){
		GameObject load = new GameObject (":child");
		load.transform.parent = result.transform;
		LoadPrefabs app = load.AddComponent<LoadPrefabs> ();
		app.childnode = childcontent;
		app.parent = this;
		app.include_parameter = element.include_parameter;
		app.customlimiter = customlimiter;
		app.location_component = location_component;
		app.custom_configure = custom_configure;
		return app;
	}

	public static bool isAssetBundlePreload (UriElement element)
	{
		// Preload applies only when name is "preload" and resource is "dummy".
		return element.name == "preload" && element.resource == "dummy";
	}

	public static bool isInstiate (UriElement element)
	{
		// Anything other than exactly "false", including null, means instantiate.
		return element.instantiate != "false";
	}
	
	public static bool isSequence (UriElement element)
	{
		return element.seq != null;
	}

	void startQue_LoadPrefabRoot(){
		
		// The queue id comes from this component's hash code, giving each loader its own queue.
		string queboxId = GetHashCode ().ToString ();
		
		Func<bool> mayExecute = () => {
			return isProgressFinish;
		};
		
		Action execute = () => {
			// Guards against the component or object having been destroyed before the queued
			// action runs.
			if(this != null && gameObject != null){
				location_component.ProgressList.Remove(gameObject);
				Destroy (gameObject);
			}
		};
		
		QueboxCollection.createQueboxAndAddQue (queboxId, mayExecute, execute);
	}
	
	ILoadPrefabsDecorator getLPDecorate (string current_decorat_name)
	{
		// The decorator type name comes from the argument, then the decorator field, then
		// LPDDefault.
		return MyRefretion.createInstance<ILoadPrefabsDecorator> (current_decorat_name ?? decorator ?? typeof(LPDDefault).ToString (), null);
	}
	
	ILoadPrefabsDecorator nowexecuteLPD (ILoadPrefabsDecorator lpd, object item)
	{
		// Returns null when the item has no load result yet.
		if (LoadResult.ContainsKey (item)) {
			return lpd.Execute (LoadResult [item].gameObject);
		}
		return null;
	}

}
