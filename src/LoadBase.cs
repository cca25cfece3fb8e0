/*
 * Tracks global loading state in static dictionaries keyed by the calling object, and gives
 * subclasses a load lifecycle. Visible loads drive isLoading, masking, the change callback and the
 * loader symbol; hidden loads only appear in getLoadingStatus; wait entries extend isWaiting. Each
 * subclass is a MonoBehaviour whose Awake calls LoaderAwake and whose Start calls LoaderStart and
 * then starts the ImplementLoad coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class LoadBase : MonoBehaviour
{
	
	/// <summary>
	/// Outside debug mode the constructor returns at once, leaving name and call null and type at
	/// its first value.
	/// </summary>
	[Serializable]
	public class LoadingStatus{
		public enum StatusType{
			LocationEntityBase,
			ILoadStreamingAssets,
			AssetBundleDLFromXML,
			FactoryAssetFromAssetBundle,
			Other
		}
		public string name;
		public StatusType type;
		public object call;
		public bool isLoaded;
		
		public LoadingStatus(object c){
			if (!isDebug ()) {
				return;
			}
			
			call = c;
			
			// The class name found two or four frames up picks the type and how the name is built;
			// a class matching no prefix gets type Other.
			if (MyRefretion.className (2).StartsWith (StatusType.AssetBundleDLFromXML.ToString ())) {
				name = MyRefretion.className (2) + "." + MyRefretion.methodName (2);
				type =  StatusType.AssetBundleDLFromXML;
			} else if (MyRefretion.className (4).StartsWith (StatusType.ILoadStreamingAssets.ToString ())) {
				name = MyRefretion.className (4) + "." + MyRefretion.methodName (4);
				type = StatusType.ILoadStreamingAssets;
			} else if (MyRefretion.className (2).StartsWith (StatusType.LocationEntityBase.ToString ())) {
				name = MyRefretion.className (4) + "." + MyRefretion.methodName (4) + ": " + c.ToString();
				type = StatusType.LocationEntityBase;
			} else if (MyRefretion.className (2).StartsWith (StatusType.FactoryAssetFromAssetBundle.ToString ())) {
				name = MyRefretion.className (4) + "." + MyRefretion.methodName (4) + ": " + c.ToString();
				type = StatusType.FactoryAssetFromAssetBundle;
            } else {
				name = MyRefretion.className (2) + "." + MyRefretion.methodName (2);
				type =  StatusType.Other;
			}
			
		}
		
	}
	
	/// <summary>
	/// Visible loads, keyed by caller; a non-empty dictionary means loading and masking are in
	/// effect.
	/// </summary>
	public static Dictionary<object, LoadingStatus> _isLoading = new Dictionary<object, LoadingStatus>();
	
	/// <summary>
	/// Hidden loads, reported only by getLoadingStatus and never counted by isLoading.
	/// </summary>
	public static Dictionary<object, LoadingStatus> _isLoading_hidden = new Dictionary<object, LoadingStatus>();

	static Dictionary<object, bool> _isWaiting = new Dictionary<object, bool>();
	
	public static bool maskEnable = true;
	
	public UriElements elements { get; set; }
	
	static System.Action _change_delegete { get; set; }
	
	public float intervaltime { get; set; }
	
	static GameObject _LoaderTimerObject;
	static GameObject LoaderTimerObject{
		get{
			if (_LoaderTimerObject == null) {
				if(LocationEntityBase<BackGroundFrame>.getInstance () == null){
					return null;
				}
				// Created lazily under the BackGroundFrame instance; while none exists the getter
				// returns null and creates nothing.
				_LoaderTimerObject = new GameObject(":LoaderTimerObject"){transform = {parent = LocationEntityBase<BackGroundFrame>.getInstance ().transform}};
			}
			return _LoaderTimerObject;
		}
	}

	public static bool isLoading ()
	{
		return _isLoading.Count > 0;
	}
	
	public static LoadingStatus[] getLoadingStatus(){
		
		// Visible entries come first; a caller registered in both dictionaries appears twice.
		return 
			_isLoading
			.Concat(_isLoading_hidden)
			.Select (c => {
			return c.Value;
		}).ToArray ();
	}
	
	static float latetime {
		get {
			return LoaderSetting.loader_remove_latetime;
		}
	}

	/// <summary>
	/// Setting true for a caller already present replaces its status, so each caller counts once;
	/// every call then fires the change callback and updates the loader symbol.
	/// </summary>
	public static void isLoading(bool bl, object call){

		System.Action suicide_delegate = () => {

			if (bl) {
				_isLoading [call] = new LoadingStatus (call);
			} else {
				_isLoading.Remove (call);
			}
			
			if (_change_delegete != null) {
				_change_delegete ();
			}
			
			LoaderSymbolController.View(isLoading());
		};
		suicide_delegate ();
	}
	
	/// <summary>
	/// Unlike the visible form, this neither fires the change callback nor touches the loader
	/// symbol.
	/// </summary>
	public static void isLoadingHidden(bool bl, object call){ //  display hidden 
		
		if (bl) {
			_isLoading_hidden [call] = new LoadingStatus (call);
		} else {
			_isLoading_hidden.Remove (call);
		}
	}
	
	public static void setChangeStatusAction (System.Action a)
	{
		_change_delegete = a;
	}
	
	public static bool isWaiting ()
	{
		// True while any visible load or any wait entry remains.
		return (isLoading () || _isWaiting.Count > 0);
	}
	
	public static void isWaiting (bool bl, object call)
	{ 
		if (bl) {
			_isWaiting [call] = bl;
		} else {
			_isWaiting.Remove (call);
		}
		if (_change_delegete != null) {
			_change_delegete ();
		}
	}
	
	public static bool isMasking ()
	{ 
		return (maskEnable && _isLoading.Count > 0);
	}
	
	/// <summary>
	/// Clears hidden loads, waits and the callback but keeps visible loads, while still hiding the
	/// loader symbol.
	/// </summary>
	public static void Reset(){
		_isLoading_hidden.Clear ();
		_isWaiting.Clear ();
		_change_delegete = null;
		maskEnable = true;
		LoaderSymbolController.View(false);
	}
	
	/// <summary>
	/// Replaces all visible loads with a single entry for this caller; since Reset cleared the
	/// callback, none is fired.
	/// </summary>
	public static void ResetAndSetLoading(object call){
		Reset ();
		_isLoading = new Dictionary<object, LoadingStatus>
		{
			{call, new LoadingStatus (call)}
		};
	}
	
	/// <summary>
	/// Debug mode needs a debug build, a positive prefab debug level and loading messages enabled.
	/// </summary>
	static bool isDebug ()
	{
		if (!Debug.isDebugBuild) {
			return false;
		}

		if (LoaderSetting.instance.Debug_LoadPrefab_Level <= 0) {
			return false;
		}

		if(!LoaderSetting.instance.mIMainframeUpdateTask.LoadingMessage){
			return false;
		}
		
		return true;
	}

	void Awake(){
		LoaderAwake ();
	}
	
	// Use this for initialization
	void Start ()
	{
		LoaderStart ();
		StartCoroutine (ImplementLoad ());
	}

	protected virtual void LoaderAwake(){
		
	}

	protected virtual void LoaderStart ()
	{

	}
	
	protected virtual IEnumerator ImplementLoad ()
	{
		yield break;
	}
	
}
