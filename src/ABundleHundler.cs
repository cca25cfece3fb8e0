/*
 * Tracks one asset bundle listed in an XML manifest. It decides whether the bundle must be fetched
 * again by comparing its version and CRCs with the saved download history, then loads it from
 * local cache or through a loader component. Holders are components under one shared root
 * GameObject, kept in a static dictionary by name, so every handler with the same name shares the
 * holder's checked and cache-used flags. isToLoadCoroutine fills the holder, sets assetbundle and
 * records whether a download is still needed, and a static slot lets only one handler run its load
 * step at a time. The loading dialog is shown and hidden through static state shared by all
 * instances.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Linq;
using System.Collections.Generic;

[System.Serializable]
public class ABundleHundler
{
	/// <summary>
	/// Set copies name here and writes _contents_crc as "crc / contents_crc" text, e.g. "12 / 34";
	/// nothing else in this class reads either field.
	/// </summary>
	[SerializeField]string Key;
	[SerializeField]string _contents_crc;
	[SerializeField]public AddType Addfrom;
	public enum AddType{
		none,
		isToLoadCoroutine_Ready,
		isToLoadCoroutine_ResultGet,
		unsaveHundle
	}
	
	/// <summary>
	/// Attribute names of a manifest element; getAttributeKey maps names ending in "__" to a
	/// platform-specific key.
	/// </summary>
	private enum ASSETBUNDLE_DL_ATTRIBUTES{value, version, CRC__, CONTENTS_CRC__, dontUnload, Preload}

	#region inner DL WWW(LoadFromCacheOrDownload) / LoadFromLocalCache 

	/// <summary>
	/// Static state of the loading indicator, so repeated show or hide requests from any handler
	/// return early.
	/// </summary>
	private enum LastInfoShowBool{
		none,
		onTrue,
		onFalse
	}
	/// <summary>
	/// Null until isToLoadCoroutine stores a result; reset_cache_holder sets it back to null so the
	/// coroutine can run again.
	/// </summary>
	[SerializeField]isToLoadCoroutineResultData isToLoadCoroutineResult;
	/// <summary>
	/// The handler currently in its load step; other handlers wait in isToLoadCoroutine until this
	/// is null again.
	/// </summary>
	public static ABundleHundler isStatickLoadEntry;
	/// <summary>
	/// Set by the first entry into isToLoadCoroutine; a later entry waits for that one instead of
	/// loading again.
	/// </summary>
	public bool isLoadEntry;
	public bool isError = false;
	public bool dontUnload = false;
	/// <summary>
	/// Component type added to holders and used for downloads; Set chooses it from whether the name
	/// is served by the server loader.
	/// </summary>
	public System.Type loader;
	public string name;
	public int version = 0;
	public uint crc = 0;
	public uint contents_crc = 0;
	public AssetBundle assetbundle = null;

	public bool isCacheAccesss = true;
	private static LastInfoShowBool lastInfoShowBool;
	/// <summary>
	/// Pending delayed-hide coroutine, kept so a newer hide request can stop it first.
	/// </summary>
	private static IEnumerator setActiveFalse_Last;
	
	[System.Serializable]public class isToLoadCoroutineResultData{public bool toLoad=false;}
	
	#region Cahce
	
	private static GameObject _caching_root;
	/// <summary>
	/// Created lazily, and again after caching_root_remove sets it to null.
	/// </summary>
	public static GameObject caching_root{get{if(_caching_root==null){_caching_root=new GameObject(":assetbundle_caching");}return _caching_root;}}
	/// <summary>
	/// The next cache_holder access after this creates fresh holders; handlers that already stored
	/// a result keep it.
	/// </summary>
	public static void caching_root_remove(){
		GameObject.Destroy(_caching_root);
		cache_holder_collection.Clear();//load remove.
		_caching_root = null;
	}
	/// <summary>
	/// Shared monitor for the entry checks in isToLoadCoroutine.
	/// </summary>
	public static object ABundleHundlerLocker = new object();
	static Dictionary<string,LoadAssetBundles_Containts> cache_holder_collection = new Dictionary<string,LoadAssetBundles_Containts>();// <name, holder>
	/// <summary>
	/// Reading this creates the holder on first access for the name: a child of caching_root named
	/// after the bundle, with a loader component flagged as a cache loader. Even read-only checks
	/// such as isToLoadCoroutine_isCacheChecked therefore add one.
	/// </summary>
	LoadAssetBundles_Containts cache_holder{
		get{
			if(!cache_holder_collection.ContainsKey(name)){
				GameObject tmp = new GameObject(name);
				tmp.transform.parent = caching_root.transform;
				var tmpLoadHolder = tmp.AddComponent(loader) as LoadAssetBundles_Containts;
				tmpLoadHolder.isCacheLoader = true;
				cache_holder_collection.Add(name,tmpLoadHolder);
			}
			return cache_holder_collection[name];
		}
	}
	/// <summary>
	/// Acts only while isReloadable is set and a holder exists. Clearing the stored result lets
	/// isToLoadCoroutine run again, and Unload(false) keeps objects already loaded from the bundle.
	/// </summary>
	void reset_cache_holder(){
		if(isReloadable && cache_holder_collection.ContainsKey(name)){
			var tmp = cache_holder_collection[name];
			GameObject.Destroy(tmp.gameObject);
			isReloadable = false;
			cache_holder_collection.Remove(name);
			isToLoadCoroutineResult = null;
			if(assetbundle != null){
				assetbundle.Unload (false);
			}
		}
	}
	/// <summary>
	/// After the reset, reading cache_holder creates a new holder if one was removed and points it
	/// back at this handler.
	/// </summary>
	public void UpdateCache(){
		reset_cache_holder ();
		cache_holder.assetbundle = this;
	}
	/// <summary>
	/// Unlike cache_holder, never creates a holder; unknown names give null.
	/// </summary>
	public static LoadAssetBundles_Containts getCacheHolder(string accessname){
		return cache_holder_collection.ContainsKey(accessname) ? cache_holder_collection[accessname] : null;
	}
	
	#endregion
	#endregion
	
	/// <summary>
	/// Missing or empty attributes come back as null, so version, crc and contents_crc default to 0
	/// and dontUnload to false, while a non-numeric value makes Parse throw. dontUnload is also
	/// true when the name ends with "Preload". Returns this so calls can be chained.
	/// </summary>
	public ABundleHundler Set (XmlElement p)
	{
		name = GetAttribute (p, getAttributeKey(ASSETBUNDLE_DL_ATTRIBUTES.value)); // Filename: ${assetBundleName}
		version = int.Parse (GetAttribute (p, getAttributeKey(ASSETBUNDLE_DL_ATTRIBUTES.version)) ?? "0"); // Version: ${version}
		crc = uint.Parse (GetAttribute (p, getAttributeKey(ASSETBUNDLE_DL_ATTRIBUTES.CRC__)) ?? "0"); // crc: ${crc}
		contents_crc = uint.Parse (GetAttribute(p,getAttributeKey(ASSETBUNDLE_DL_ATTRIBUTES.CONTENTS_CRC__)) ?? "0");
		loader = LoaderSetting_Method.isDLFromServerAssetBundle(name) ? typeof(LoadAssetBundles_WWWContaints) : typeof(LoadAssetBundles_Containts);
		dontUnload = bool.Parse(GetAttribute(p,getAttributeKey(ASSETBUNDLE_DL_ATTRIBUTES.dontUnload)) ?? "false") || name.EndsWith (getAttributeKey(ASSETBUNDLE_DL_ATTRIBUTES.Preload));
		Key = name;
		_contents_crc = string.Format("{0} / {1}",crc,contents_crc);
		return this;
	}
	
	/// <summary>
	/// Only a history entry with the same name counts; any other name gives false. A differing
	/// version, crc or contents_crc, or a missing cached file, needs a download at once. Example:
	/// saved version 3 and manifest version 4 gives true. Otherwise a download is needed only when
	/// a checked holder reports that caching is not used.
	/// </summary>
	public bool isToLoad(ABSettingFormat save)
	{
		if(
			name == save.name
		){
			var tmp = save.version 			!= version
					  || save.crc			!= crc
					  || save.contents_crc	!= (contents_crc)
					  || !AssetBundleCacheIO.cacheExists(save);
			if(tmp){return tmp;}
			return !IsCachingUsed(name);
		}
		return false;
	}
	/// <summary>
	/// Same as IsCachingUsed, except it reports false first when the holder's handler sees the
	/// bundle as new or changed.
	/// </summary>
	public static bool IsCachingUsedFromWWWFactory(string accessname,bool def=true){
		var tmp = getCacheHolder(accessname);
		if(tmp!=null && tmp.assetbundle.isNewOrUpdateAsset()){
			return false;
		}
		return (tmp!=null && tmp.IsCacheChecked) ? tmp.IsCachingUsed : def;
	}
	/// <summary>
	/// Returns def until a holder exists for the name and has been checked.
	/// </summary>
	public static bool IsCachingUsed(string accessname,bool def=true){
		var tmp = getCacheHolder(accessname);
		return (tmp!=null && tmp.IsCacheChecked) ? tmp.IsCachingUsed : def;
	}
	
	
	public bool isToLoadCoroutine_isCacheChecked{get{return cache_holder!=null ? cache_holder.IsCacheChecked : false;}}
	public bool isToLoadCoroutine_Loaded{get{return isToLoadCoroutineResult != null;}}
	/// <summary>
	/// Valid only once isToLoadCoroutine_Loaded is true; before that the result object is null.
	/// </summary>
	public bool isToLoadCoroutine_ResultGet{get{return isToLoadCoroutineResult.toLoad;}}
	/// <summary>
	/// Marks the holder as checked and cached without loading anything, so a later
	/// isToLoadCoroutine skips its load step and reports toLoad false.
	/// </summary>
	public void setToLoad(){
		LoadAssetBundles_Containts tmpHolder = cache_holder;
		tmpHolder.path = tmpHolder.getPath(name);
		tmpHolder.assetbundle = this;
		tmpHolder.IsCacheChecked = true;
		tmpHolder.IsCachingUsed = true;
	}
	/// <summary>
	/// Returns result unchanged so it can drive a wait loop. When finished, or while a dialog is
	/// open, it hides the loading indicator; otherwise it shows the indicator if the gauge setting
	/// is on.
	/// </summary>
	private bool isDoneAndShowNowLoading ( LoadAssetBundles_Containts g,bool result )
	{
		if( result ){
			information_hidden ();
		}else{
			if(DialogController.IsActiveDialog){
				information_hidden ();
			}else{
				if( checksetting_ShowGauge ){
					information( g );
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// With login-at-ready only bundles already in the history can count, otherwise a bundle
	/// missing from the history counts too.
	/// </summary>
	public bool isUpdateCheck(){
		if( LoaderSetting.instance.ASSETBUNDLE_isLoginAtReady ){
			if(isUpdateAsset()){return true;}
		}else{
			if(isNewOrUpdateAsset()){return true;}
		}
		return false;
	}
	/// <summary>
	/// Factory assets are always downloadable. Otherwise AllReloadAsset accepts new or changed
	/// bundles and UpdateAssetOnly only changed ones; any other load type gives false.
	/// </summary>
	public bool isDownloadable()
	{
		if(checksetting_AccessFrom == IAssetBundleReloadSetting.accessFrom.FactoryAsset){
			return true;
		}
		if(checksetting_LoadType == IAssetBundleReloadSetting.loadType.AllReloadAsset){
			if(isNewOrUpdateAsset()){return true;}
		}else
		if(checksetting_LoadType == IAssetBundleReloadSetting.loadType.UpdateAssetOnly){
			if(isUpdateAsset()){return true;}
		}
		return false;
	}
	private bool isUpdateAsset()
	{
		var tmp = getSavedata();
		if( tmp != null ){
			return isToLoad(tmp);
		}
		return false;
	}
	private bool isNewOrUpdateAsset()
	{
		var tmp = getSavedata();
		if( tmp == null ){
			return true;
		}
		return isToLoad(tmp);
	}
	private bool isPreload(){
		return name == LoaderSetting.instance.setting_AssetBundleFilename.preload_asset;
	}
	/// <summary>
	/// First history entry with this name, or null.
	/// </summary>
	private ABSettingFormat getSavedata()
	{
		if(saveHundle.list.Where( c => c.name == name ).Count()>0){
			foreach( ABSettingFormat tmp in saveHundle.list.Where( c => c.name == name ) ){
				return tmp;
			}
		}
		return null;
	}
	SaveGameList<ABSettingFormat,ABSettingSaveJsonData> _saveHundle;
	/// <summary>
	/// Fetched once from AssetBundleDLFromXML and kept for this handler.
	/// </summary>
	SaveGameList<ABSettingFormat,ABSettingSaveJsonData> saveHundle{
		get{
			if(_saveHundle==null){
				_saveHundle = AssetBundleDLFromXML.instance.SaveDataOfAssetBundleHistory;
			}
			return _saveHundle;
		}
	}
	
	public bool isLoginAtReady{get{return LoaderSetting.instance.ASSETBUNDLE_isLoginAtReady;}}
	private bool isDownloadAll{
		get{return DialogLoadingController.getInstance() != null && DialogLoadingController.getInstance().isAllDownload;}
	}
	/// <summary>
	/// mode only records which branch matched, and any non-zero value means the bundle should be
	/// entered. Example: login-at-ready off, not download-all, bundle absent from history gives
	/// isUpdateCheck true through isNewOrUpdateAsset, so mode is 31.
	/// </summary>
	public bool isEntrieSafe(){
		byte mode = 0;
		if( LoaderSetting.instance.ASSETBUNDLE_isLoginAtReady ){
			if(checksetting_LoadType == IAssetBundleReloadSetting.loadType.UpdateAssetOnly){
				if(isUpdateCheck()){mode = 1;}
			}else
			if(isDownloadAll){
				if(isNewOrUpdateAsset()){mode = 2;}
			}else
			if( isUpdateCheck() ){
				mode = 11;
			}else
			if(isDownloadable()){
				mode = 12;
			}
		}else{
			if(isDownloadAll){
				if(isNewOrUpdateAsset()){mode = 21;}
			}else
			if( isUpdateCheck() ){
				mode = 31;
			}else
			if(isDownloadable()){
				mode = 32;
			}
		}
		return mode > 0;
	}
	
	/// <summary>
	/// Gets the attribute key.
	/// </summary>
	/// <returns>The source attribute key.</returns>
	/// <param name="key">inputKey. eg /Key/</param>
	string getAttributeKey( ASSETBUNDLE_DL_ATTRIBUTES key ){
		// Example: CRC__ becomes "CRC_" followed by the platform name, while version stays
		// "version".
		return key.ToString().EndsWith("__") ? key.ToString().Replace("__","_")+LoaderSetting_Method.getPlatformName() : key.ToString();
	}
	string GetAttribute (XmlElement p, string keyword)
	{
		var tmp = p.GetAttribute (keyword);
		// XmlElement.GetAttribute returns an empty string for a missing attribute, so missing and
		// empty both become null and callers can use ??.
		return tmp != null && tmp != string.Empty ? tmp : null;
	}

	/// <summary>
	/// Must be called before isDownloadable or isEntrieSafe; until then the load type defaults to
	/// AllReloadAsset.
	/// </summary>
	public void SetSetting(IAssetBundleReloadSetting setting){
		this.isCacheAccesss				= setting.isCacheAccesss;
		checksetting_ShowGauge		= setting.isShowGauge;
		checksetting_AccessFrom		= setting.access;
		checksetting_LoadType			= setting.type;
		checksetting_assigned		= true;
	}
	public bool checksetting_assigned;
	public bool checksetting_ShowGauge;
	public IAssetBundleReloadSetting.accessFrom checksetting_AccessFrom;
	public IAssetBundleReloadSetting.loadType checksetting_LoadType = IAssetBundleReloadSetting.loadType.AllReloadAsset;
	public bool isReloadable = false;
	/// <summary>
	/// Cleared at the start of each isToLoadCoroutine call.
	/// </summary>
	public bool isOpenAssetBundle = false;
	
	/// <summary>
	/// Runs once per instance; after the first result it exits at once. A second entry waits until
	/// the first has set assetbundle or its result, so a failed or skipped download ends it too.
	/// </summary>
	public IEnumerator isToLoadCoroutine()
	{
		isOpenAssetBundle = false;
		// A stored result means this instance already finished, so it leaves before the loading
		// marker is set.
		if( isToLoadCoroutine_Loaded ){
			yield break;
		}
		var loading = "ABundleHundler.isToLoadCoroutine";
		LoadBase.isLoading(true,loading);
		// Reading cache_holder here makes sure the holder exists before the checks below.
		var gc = cache_holder;
		lock(ABundleHundlerLocker){
			while(true){
				if(isLoadEntry){
					while(assetbundle == null && !isToLoadCoroutine_Loaded){
						yield return true;
					}
					// Re-read after waiting so gc is the holder currently stored for this name.
					gc = cache_holder;
					Debug.Log( "[isToLoadCoroutine] 重複待機 .while end @{0}: IsCacheChecked: {1}" , name ,gc.IsCacheChecked );
					break;
				}
				isLoadEntry = true;
				break;
			}
		}
		// Skips loading when another handler or setToLoad has already checked this name; then only
		// the result is derived from the holder.
		if( !gc.IsCacheChecked )
		{
			lock(ABundleHundlerLocker){
				// Claims the holder for this handler, then waits for the global slot and takes it;
				// it is released after the result is stored.
				gc.path	= gc.getPath(name);
				gc.assetbundle			= this;
				while(isStatickLoadEntry != null){
					yield return true;
				}
				isStatickLoadEntry = this;
			}

			LoadAssetBundle.CreateRequestFromByte assetbundleCache = null;

			if( !isCacheAccesss ){
				Debug.Log("<color=#9655FF>1. !isCacheAccesss @ {0}</color>",name);
			}else if( !isNewOrUpdateAsset()   ){
				Debug.Log("<color=#9600FF>1. LoadFromLocalCache... @ {0}</color>",name);
				assetbundleCache = LoadAssetBundle.LoadFromLocalCache( new WWWFactory(gc) ,null );
				// Polls each frame until the cache request is done, updating the loading indicator
				// on every pass.
				var loop = new TryLoop (0).setMethod (()=>(!isDoneAndShowNowLoading(gc,assetbundleCache.isDone)));
				while (loop.Next()) { 
					yield return true;
				}
				Debug.Log("<color=#9600FF>2. LoadFromLocalCache... {0} ...isDone</color>",name);
			}
			if( !isCacheAccesss && !isNewOrUpdateAsset() ){
				Debug.Log("<color=#9600FF>7. AssetBundle... : {0} ...having</color>",name);
			}else if( assetbundleCache == null || assetbundleCache.assetBundle == null   ){
				Debug.Log("<color=#FF00EA>4. AssetBundle.Load : {0} ...OnDownload</color>",name);
				var mainload = gc.gameObject.AddComponent(loader) as LoadAssetBundles_Containts;
				mainload.Load(this);
				var loop = new TryLoop (0).setMethod (()=>(!isDoneAndShowNowLoading(mainload,mainload.isLoaded())));
				while (loop.Next()) { 
					yield return true;
				}
				gc.assetbundle.assetbundle = mainload.data;
				// A failed download leaves IsCachingUsed false, so the result below reports toLoad
				// true.
				gc.IsCachingUsed = mainload.data != null;
				gc.IsCacheChecked = true;
				GameObject.Destroy (mainload);
				Debug.Log("<color=#FF00EA>5. AssetBundle.Load : {0} ...ok</color>",name);
			}else if( assetbundleCache != null ){
				Debug.Log("<color=#9600FF>6. AssetBundle.Load : {0} ...OnCache</color>",name);
				gc.assetbundle.assetbundle = assetbundleCache.assetBundle;
				gc.IsCachingUsed = assetbundleCache.assetBundle != null;
				gc.IsCacheChecked = true;
			}else{
				Debug.Log("<color=#9600FF>7. AssetBundle... : {0} ...NoAsset</color>",name);
			}
			// toLoad is the inverse of IsCachingUsed: true when no bundle was obtained.
			isToLoadCoroutineResult = new isToLoadCoroutineResultData(){toLoad = !gc.IsCachingUsed};
			AssetBundleDLFromXML.instance.setToLoadList( name , this );
			isStatickLoadEntry = null;
			// gc.assetbundle was set to this handler above, so this copies the bundle just
			// obtained, or null, to the handler that AssetBundleDLFromXML keeps for this name.
			AssetBundleDLFromXML.instance.hundle(name).assetbundle = assetbundle;
		}else if(isToLoadCoroutineResult == null){
			isToLoadCoroutineResult = new isToLoadCoroutineResultData(){toLoad = !gc.IsCachingUsed};
		}
		LoadBase.isLoading(false,loading);
		yield break;
	}
	/// <summary>
	/// Waits loader_remove_latetime seconds, then checks once per frame and hides the loading
	/// dialog when isToActiveFalse holds.
	/// </summary>
	public static IEnumerator setActiveFalse(){
		yield return new WaitForSeconds (LoaderSetting.loader_remove_latetime);
		while (true) {
			if (isToActiveFalse()) {
				DialogLoadingController.setActive (false, null);
				break;
			} else {
				yield return true;
			}
		}
		yield break;
	}
	/// <summary>
	/// True when no reserve entry is false, including when the collection is empty, or when a
	/// dialog is open.
	/// </summary>
	public static bool isToActiveFalse(){
		return AssetBundleDLFromXML.information_reserve_collection
			.Where(c=>!c.Value).Count () == 0 || DialogController.IsActiveDialog;
	}
	/// <summary>
	/// Stops any pending hide coroutine so only one runs. Without a BackGroundFrame instance the
	/// state still becomes onFalse but nothing is scheduled.
	/// </summary>
	void information_hidden(){
		if(lastInfoShowBool == LastInfoShowBool.onFalse )return;
		lastInfoShowBool = LastInfoShowBool.onFalse;
		if (LocationEntityBase<BackGroundFrame>.getInstance () != null) {
			if (setActiveFalse_Last != null) {
				LocationEntityBase<BackGroundFrame>.getInstance ().StopCoroutine (setActiveFalse_Last);
			}
			setActiveFalse_Last = setActiveFalse ();
			LocationEntityBase<BackGroundFrame>.getInstance ().StartCoroutine (setActiveFalse_Last);
		}
	}
	void information( LoadAssetBundles_Containts hundle )
	{
		if(lastInfoShowBool == LastInfoShowBool.onTrue )return;
		lastInfoShowBool = LastInfoShowBool.onTrue;
		// Resets the state through hide before showing; the order matters because hide returns
		// early when the state is already onFalse. Hide leaves onFalse, so onTrue is set again.
		information_hidden ();
		lastInfoShowBool = LastInfoShowBool.onTrue;
		// Shows the dialog only while some reserve entry is still false and no dialog is open.
		if( !isToActiveFalse()){
			DialogLoadingController.setActive (true, hundle);
		}
	}
}
