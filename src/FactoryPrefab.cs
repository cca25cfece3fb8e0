/*
 * Creates GameObjects from Resources paths or from existing objects, and resolves one UriElement
 * into a loaded object or side effect. Every Create overload funnels into the four-argument
 * Create, which instantiates and then calls Initialize to rename, activate, reparent and copy or
 * reset local placement. FactoryPrefabFromUriElement runs a coroutine per element that writes into
 * its own FactoryPrefabResult and sets loaded when done, so callers poll that flag. A static list
 * shared by all instances caps concurrent element loads at 20, and a waiting coroutine retries
 * every 0.02 seconds.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;


public class FactoryPrefab
{
	public static GameObject Create (string path)
	{
		// The cast selects the overload taking a GameObject parent, which resolves a null parent
		// to no reparenting.
		return Create (Load<GameObject> (path), (GameObject)null);
	}
	
	public static GameObject Create (string path, GameObject parent)
	{
		return Create (Load<GameObject> (path), parent);
	}

	public static GameObject Create (string path, GameObject parent, string name, bool awake)
	{
		return Create (Load<GameObject> (path), getTransform (parent), name, awake);
	}

	public static GameObject Create (GameObject original)
	{
		// Reuses the original's own parent, so the copy becomes its sibling; a root-level original
		// gives a root-level copy.
		return Create (original, getParentTransform (original), original.name, true);
	}
	
	public static GameObject Create (GameObject original, string name)
	{
		return Create (original, getParentTransform (original), name, true);
	}
	
	public static GameObject Create (GameObject original, GameObject parent)
	{
		return Create (original, getTransform (parent), original.name, true);
	}

	public static GameObject Create (GameObject original, Transform parent, string name, bool awake)
	{
		GameObject go = UnityEngine.Object.Instantiate (original);
		return Initialize (go, original, parent, name, awake);
	}

	public static GameObject Initialize (GameObject go, GameObject parent)
	{
		return Initialize (go, null, getTransform (parent), null, true);
	}
	
	public static GameObject Initialize (GameObject go, GameObject original, Transform parent) {
		return Initialize (go, original, parent, null, true);
	}
	
	/// <summary>
	/// Order matters: parent is assigned before the local values are copied, so localPosition,
	/// localScale and localRotation end up relative to the new parent rather than the old one.
	/// </summary>
	public static GameObject Initialize (GameObject go, GameObject original, Transform parent, string name, bool awake)
	{

		// A null name keeps whatever name Instantiate produced.
		if (name != null) {
			go.name = name;
		}

		go.SetActive (awake);

		if (parent != null) {
			go.transform.parent = parent;
		}

		// With an original, the copy takes its local placement, layer and tag; without one, scale
		// becomes one and position zero while rotation is left as is.
		if (original != null) {

			go.transform.localScale =  original.transform.localScale;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.layer =	original.layer;
			go.tag =    original.tag;

		} else {

			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;

		}

		return go;
	}

	private static Transform getTransform (GameObject original)
	{
		return (original != null) ? original.transform : null;
	}
	
	private static Transform getParentTransform (GameObject original)
	{
		// Yields the original's parent, or null when the original is null or sits at the root.
		return (original != null && original.transform.parent != null) ? original.transform.parent : null;
	}

	/// <summary>
	/// Returns null when the asset is missing or is not of type T, since the "as" cast fails
	/// quietly; both that case and a thrown exception log the filename.
	/// </summary>
	public static T Load<T> (string filename) where T : UnityEngine.Object
	{
		try {
			T file = UnityEngine.Resources.Load (filename) as T;
			if(file == null) {
				Debug.LogError ("! missing file  ...name: " + filename);
			}
			return file;
		} catch (System.Exception ex) {
            Console.WriteLine("{0} Exception caught.", ex);
			Debug.LogError ("! missing file  ...name: " + filename);
			return null;
		}
	}
}


/// <summary>
/// Fixes the asset bundle factory's type argument to GameObject; it adds no members.
/// </summary>
public class FactoryPrefabFromAssetBundle : FactoryAssetFromAssetBundle<GameObject>
{
}




/// <summary>
/// Shared between a running LoadFromUriElement and its caller: gameObject may stay null, and loaded
/// turns true only at the coroutine's end.
/// </summary>
public class FactoryPrefabResult{
	public GameObject gameObject;
	public bool loaded;
}

public class FactoryPrefabFromUriElement : FactoryPrefab
{
	public FactoryPrefabResult result = new FactoryPrefabResult ();
    
	/// <summary>
	/// Poll interval in seconds, and the number of element loads allowed to run at once.
	/// </summary>
	static readonly float LOADER_INTERVL_TIME = 0.02f;
	static readonly int LOADER_MAXHUNDLE_COUNT = 20;
	/// <summary>
	/// Holds the result object of each load currently past the wait; isReady compares its count
	/// with the cap.
	/// </summary>
	static List<object> staticLoadLimiter = new List<object>();

	/// <summary>
	/// Empties the limiter so every slot is free again, including slots held by loads that never
	/// reached their removal.
	/// </summary>
	public static void ClearLoadLimiter(){
		staticLoadLimiter.Clear ();
	}
	
	public static bool isReady{
		get{
			// True while fewer than 20 loads are registered; a 21st load waits until one removes
			// itself.
			return (LOADER_MAXHUNDLE_COUNT > staticLoadLimiter.Count);
		}
	}
	
	public IEnumerator LoadFromUriElement (UriElement element, LoadPrefabs hundle)
	{
		// The element's own bundle wins over the loader's; isResources clears it so the Resources
		// branch below is taken instead.
		element.assetbundle = element.assetbundle != null ? element.assetbundle : hundle.assetbundle;
		if(element.isResources){
			element.assetbundle = null;
		}

		while (!isReady) {
			yield return new WaitForSeconds(LOADER_INTERVL_TIME);
		}

		// The slot is taken before the branch runs and released only after it finishes.
		staticLoadLimiter.Add (result);

		// Branches are tried in this order, so find wins even when resource or audio fields are
		// also set.
		if (element.find != null) {
			try {
				// The name is searched under the loader object's parent; a failed find is logged
				// and leaves gameObject null.
				result.gameObject = hundle.transform.parent.Find (element.find).gameObject;
			} catch (Exception e) {
				Debug.LogError ("***** Missing at Find *****\nto {0}\nfrom {1}\n\n {2} \n {3}", element.find, hundle.transform.parent, LoadUri.getUriName(hundle.transform), e);
			}
		} else if (element.resource != null && element.assetbundle != null) {
			
			string ab = element.assetbundle;

			// A first loadAsync with a null asset name brings the bundle in, so Contains below can
			// check its contents.
			FactoryAssetFromAssetBundle<GameObject> loader = new FactoryAssetFromAssetBundle<GameObject> ();
			
			ILocationEntity parentLocation = hundle.gameObject.getLocation();
			// The coroutine runs on the location entity, not on this plain class, which cannot
			// host coroutines.
			parentLocation.StartCoroutine (loader.loadAsync (ab, null, true, false));
			
			// Yields once per frame until the loader reports it has loaded.
			TryLoop loop = new TryLoop (0).setMethod (() => {
				return !loader.isLoaded;
			});
			while (loop.Next()) yield return true;

			// Prefers resource_tryname when the bundle has it, otherwise falls back to resource; a
			// preload element passes a null name.
			if (loader.Contains (ab, element.resource_tryname)) {

				parentLocation.StartCoroutine (loader.loadAsync (ab, LoadPrefabs.isAssetBundlePreload (element) ? null : element.resource_tryname, LoadPrefabs.isInstiate (element), false));
				
			} else {

				parentLocation.StartCoroutine (loader.loadAsync (ab, LoadPrefabs.isAssetBundlePreload (element) ? null : element.resource, LoadPrefabs.isInstiate (element), false));

			}

			TryLoop loop2 = new TryLoop ().setMethod (() => {
				return !loader.isLoaded;
			});
			while (loop2.Next()) yield return true;
			// Takes whatever the loader produced after the second load completes.
			result.gameObject = loader.LoadAsyncResult;

		} else if (element.resource != null) {

			// The Resources path is basedirectory plus resource; the asset is instantiated unless
			// instantiate is "false", otherwise the loaded asset itself is returned.
			result.gameObject = LoadPrefabs.isInstiate (element) ? FactoryPrefab.Create (hundle.basedirectory + element.resource) : FactoryPrefab.Load<GameObject> (hundle.basedirectory + element.resource);

		} else if (LoadPrefabs.isSequence (element)) {
			
			result.gameObject = ISequenceHundle.getCharacter(element);
			
		} else if (isAudioManager (element)) {
				
			// Play runs before stop, so one element can start one sound and stop a category; the
			// element is then flagged for destruction and gameObject stays null.
			playAudio (element);
			stopAudio (element);
			
			element.Destroy = true;
			
		} else if(element.balloon != null){
			changeBalloonMark(element);
		} else {
			
			// An element matching no branch yields an empty "_created" object with auto components
			// attached.
			result.gameObject  = new GameObject ("_created");
			LoaderAttatch.CreateAutoComponentObject(result.gameObject, false);
			
		}

		// Releasing the slot before setting loaded lets a waiting load proceed as soon as the
		// caller sees completion.
		staticLoadLimiter.Remove (result);
		result.loaded = true;
	}

	bool isAudioManager(UriElement element){
		// True if any of the five audio fields holds a non-empty string.
		return 
		    (!string.IsNullOrEmpty (element.ReqBGM)) || 
		    (!string.IsNullOrEmpty (element.ReqSE)) || 
		    (!string.IsNullOrEmpty (element.ReqVoice)) || 
		    (!string.IsNullOrEmpty (element.ReqSELoop)) || 
		    (!string.IsNullOrEmpty (element.StopAudio));
	}

	void playAudio (UriElement element) {
		
		if (SystemBase<AudioManager2>.Instance == null) {
			return;
		}

		// Only one request is sent per call, checked in the order BGM, SE, SELoop, Voice.
		if (element.ReqBGM != null) {

			SystemBase<AudioManager2>.Instance.StopAndPlayBGM (
				element.ReqBGM,
				element.ReqBGM_isLoop, 
				60, 
				!string.IsNullOrEmpty(element.ReqBGM_Intro) ? element.ReqBGM_Intro : null,
				!string.IsNullOrEmpty(element.assetbundle) ? element.assetbundle : null
			);

		} else if (element.ReqSE != null) {

			SystemBase<AudioManager2>.Instance.ReqSE (element.ReqSE, !string.IsNullOrEmpty(element.assetbundle) ? element.assetbundle : null);

		} else if (element.ReqSELoop != null) {

			SystemBase<AudioManager2>.Instance.ReqSELoop (element.ReqSELoop, !string.IsNullOrEmpty(element.assetbundle) ? element.assetbundle : null);
			
		} else if (element.ReqVoice != null) {

			SystemBase<AudioManager2>.Instance.ReqVoice (element.ReqVoice, !string.IsNullOrEmpty(element.assetbundle) ? element.assetbundle : null, null);
			
		}
	}

	void stopAudio (UriElement element) {
		
		if (SystemBase<AudioManager2>.Instance == null) {
			return;
		}
		
		if (element.StopAudio != null) {
			// Only "BGM", "SE" and "SELoop" are recognized; any other value does nothing.
			switch (element.StopAudio) {
			case "BGM":
				SystemBase<AudioManager2>.Instance.StopBGM (0);
				break;
			case "SE":
				SystemBase<AudioManager2>.Instance.StopSE ();
				break;
			case "SELoop":
				SystemBase<AudioManager2>.Instance.StopSELoop ();
				break;
			}
		}
		
	}
	
	void changeBalloonMark(UriElement element){
		// Looks up the object by the element's name anywhere in the scene, then its child named
		// "balloon". A missing one is logged, as a failed find is, and the load still ends.
		try {
			Transform target = GameObject.Find (element.name).transform.FindChild ("balloon");
			AdvBalloonSettings script = target.GetComponent<AdvBalloonSettings>();
			script.setMark (element.balloon);
		} catch (Exception e) {
			Debug.LogError ("***** Missing at Balloon *****\nto {0}\n\n {1}", element.name, e);
		}
	}
}
