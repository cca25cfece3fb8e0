/*
 * Loads asset bundles for three content sets, normal, preload and tutorial, whose location classes
 * differ only in the content id they return. A static entry such as Reload or Ready passes a mode
 * to UtilityAssetBundleLoading.Reload<T>. That method clears and reloads the location, queues a
 * check that calls back once the instance reports every asset loaded, and attaches AddPreAction.
 * When AutoComponentPreActionFinished first runs with that action set, it loads the list XML and
 * queues the download. The download's completion sets isLoadedOfAllAssets, which isFinish reads.
 */
using UnityEngine;
using System;

/// <summary>
/// アセットバンドルのロードを実行するロケーション
/// </summary>
public class AssetBundleLoading : IAssetBundleDL<AssetBundleLoading>
{
	[ContextMenu("Assetbundle.Reload")]
	/// <summary>
	///アセットの再ロードを実行する
	/// </summary>
	void OnEditorReload()
	{
		// Its log prints only after the queued check in UtilityAssetBundleLoading.Reload finds the
		// reloaded instance fully loaded, since that is when the callback fires.
		IAssetBundleDL<AssetBundleLoading>.Reload(()=>{Debug.Log("execute reload ! ");});
	}
	/// <summary>
	/// 通常のアセットバンドルのロード対象情報を取得
	/// </summary>
	/// <returns></returns>
	protected override string content_id()
	{
		return LoaderSetting.assetbundle_content_id;
	}
	
	protected override void loadFinish()
	{
		base.loadFinish();
	}
}

/// <summary>
/// プリロード用アセットバンドルのロケーション
/// </summary>
public class AssetBundlePreLoading : IAssetBundleDL<AssetBundlePreLoading>
{
	[ContextMenu("Assetbundle.Reload")]
	/// <summary>
	///アセットの再ロードを実行する
	/// </summary>
	void OnEditorReload()
	{
		IAssetBundleDL<AssetBundlePreLoading>.Reload(()=>{Debug.Log("execute reload ! ");});
	}
	/// <summary>
	/// プリロード用アセットバンドルのロード対象情報を取得
	/// </summary>
	/// <returns></returns>
	protected override string content_id()
	{
		return LoaderSetting.assetbundle_content_preloadid;
	}
	protected override void loadFinish()
	{
		base.loadFinish();
	}
	/// <summary>
	/// キャッシュチェックのログを表示しない設定にする
	/// </summary>
	/// <returns></returns>
	public override bool view_information(){return false;}
}

/// <summary>
/// チュートリアルアセットバンドルのロケーション
/// </summary>
public class AssetBundleTutorialLoading : IAssetBundleDL<AssetBundleTutorialLoading>
{
	[ContextMenu("Assetbundle.Reload")]
	/// <summary>
	///アセットの再ロードを実行する
	/// </summary>
	void OnEditorReload()
	{
		IAssetBundleDL<AssetBundleTutorialLoading>.Reload(()=>{Debug.Log("execute reload ! ");});
	}
	/// <summary>
	/// チュートリアルアセットバンドルのロード対象情報を取得
	/// </summary>
	/// <returns></returns>
	protected override string content_id()
	{
		return LoaderSetting.assetbundle_content_tutorialid;
	}
	protected override void loadFinish()
	{
		base.loadFinish();
	}
}

/// <summary>
/// 読み込み中の表示を行う
/// </summary>
public class AssetBundleWaiting : LocationDefault<AssetBundleWaiting>
{
	override public string AutoComponentName()
	{
		return null;
	}
	public override void setMessageTable()
	{
		
	}
}
/// <summary>
/// Base for asset bundle locations: a subclass supplies content_id, and the static entries reload
/// the single location instance of T with a chosen mode. The instance works in two steps: first the
/// list XML load set up by AddPreAction, then the queued download. It finishes with
/// isLoadedOfAllAssets set.
/// </summary>
public abstract class IAssetBundleDL<T> : LocationDefault<T> where T:class
{
	/// <summary>
	/// ダウンロードのアップデートを行うか
	/// </summary>
	public bool UpdateOnAssetBundle = false;
	public IAssetBundleReloadSetting LoadSetting = null; 
	/// <summary>
	/// Only ever set to true, so the pre-action and the download start happen at most once per
	/// instance.
	/// </summary>
	private bool isAddPreActionCalled = false;
	public Action AddPreAction = null;
	/// <summary>
	/// Null until the pre-action fetches the controller for T; startDownload's check and callback
	/// both read it.
	/// </summary>
	public AssetBundleDLFromXML download = null;
	protected abstract string content_id();
	/// <summary>
	/// 全てのアセットが使用可能状態かを示す
	/// </summary>
	public bool isLoadedOfAllAssets = false;
	
	/// <summary>
	/// ネットワークインジケータを動作させるかどうか
	/// </summary>
	/// <returns></returns>
	public virtual bool view_information(){ return true; }
	
	override public string AutoComponentName()
	{
		return null;
	}
	public override void setMessageTable()
	{
		
	}
/// <summary>
/// カテゴリ名取得
/// </summary>
/// <returns></returns>
public virtual string getCategory()
{
	return LoaderSetting.instance.Current_AssetBundleList_Name.ToString();
}

	/// <summary>
	/// ネットワーク環境情報更新から、アセットバンドル情報更新を発行するキューを挟む
	/// </summary>
	/// <returns></returns>
	public override bool AutoComponentPreActionFinished()
	{
		// Not ready while no pre-action is attached, which holds until
		// UtilityAssetBundleLoading.Reload assigns one.
		if (AddPreAction == null){ return false; }
		
		if (!isAddPreActionCalled)
		{
			isAddPreActionCalled = true;
// The pre-action must run first because it assigns download, which startDownload's queued check
// polls; returning false keeps the location waiting after this call.
AddPreAction();
startDownload();
			return false;
		}
		return base.AutoComponentPreActionFinished();
	}
	void startDownload()
	{
		// Runs once the queue check sees the list controller loaded, and only then requests the
		// bundle contents for this location's content id and node.
		Action cb = () =>
		{
			if (UtilityAssetBundleLoading.develop) { Debug.Log("* * * * * * callback of AssetBundleLoading.AutoComponentPreAction() * * * * * *"); };
			
			download.get(
				() => { 
					//プリロード終了後にメッセージ処理を開始する
					loadFinish();
					LoadBase.maskEnable = true;
				}
				, content_id()
				,LoaderSetting.assetbundle_node
				,LoadSetting
			);
		};
		// The queue name uses this object's hash code, so each instance gets its own queue; the
		// check passes when download.isLoaded() returns true.
		QueboxCollection.createQueboxAndAddQue(GetHashCode().ToString(),() => download.isLoaded(),cb);
	}
	protected virtual void loadFinish()
	{
		// This flag is what isFinish and the callback check in UtilityAssetBundleLoading.Reload
		// read to decide the load is done.
		isLoadedOfAllAssets = true;
		AssetBundleCacheIO.Clear();
		Debug.Log("finished of AssetBundleDLFromXML {0}",content_id());	}
	
	public static bool isFinish
	{
		get{
			// True when an instance exists and has loaded all assets, and also when no instance
			// exists. For example, a cleared location reports finished, while an instance still
			// downloading reports false.
			return LocationEntityBase<T>.getInstance() != null && (
				LocationEntityBase<T>.getInstance() as IAssetBundleDL<T>).isLoadedOfAllAssets
				|| LocationEntityBase<T>.getInstance() == null;
		}
	}
	/// <summary>
	/// インターネット環境を参照して、情報を更新
	/// cb : アセットのロードは考慮しない。最小構成のロケーションが完成した時点でコールバック
	/// </summary>
	public static void Reload(Action cb,Action er = null)
	{
		// The five static entries differ only in the setting: Reload is server and AllReloadAsset,
		// Ready is server and ListDownloadOnly, UpdateAndReady is server and UpdateAssetOnly,
		// ReadyLocal is local and ListDownloadOnly, ReloadLocal is local and AllReloadAsset.
		UtilityAssetBundleLoading.Reload<T>(cb,er,new IAssetBundleReloadSetting(true,IAssetBundleReloadSetting.loadType.AllReloadAsset));
	}
	/// <summary>
	/// インターネット環境を参照して、情報を更新(キャッシュ利用可能)
	/// cb : アセットのロードは考慮しない。最小構成のロケーションが完成した時点でコールバック
	/// </summary>
	public static void Ready(Action cb,Action er = null)
	{
		UtilityAssetBundleLoading.Reload<T>(cb,er,new IAssetBundleReloadSetting(true,IAssetBundleReloadSetting.loadType.ListDownloadOnly));
	}
	/// <summary>
	/// インターネットでプリロードアセットと通常アセットを更新後、読み込みに進む
	/// 基本的にはaudio.xmlでランチャーで利用出来るアセットの定義のみのロケーションの
	/// プリロードで実行する。ローカルは削除してインターネット環境で再インストールされるまで最新バージョンを
	/// 使用する。
	/// </summary>
	/// <param name="cb"></param>
	/// <param name="er"></param>
	public static void UpdateAndReady(Action cb,Action er = null)
	{
		UtilityAssetBundleLoading.Reload<T>(cb,er,new IAssetBundleReloadSetting(true,IAssetBundleReloadSetting.loadType.UpdateAssetOnly));
	}
	/// <summary>
	/// キャッシュ対象の取得のみを行う
	/// </summary>
	/// <param name="cb"></param>
	/// <param name="er"></param>
	public static void ReadyLocal(Action cb,Action er = null)
	{
		UtilityAssetBundleLoading.Reload<T>(cb,er,new IAssetBundleReloadSetting(false,IAssetBundleReloadSetting.loadType.ListDownloadOnly));
	}
	/// <summary>
	/// インターネット環境は参照せず、キャッシュで情報を更新
	/// cb : アセットのロードは考慮しない。最小構成のロケーションが完成した時点でコールバック
	/// </summary>
	public static void ReloadLocal(Action cb,Action er = null)
	{
		UtilityAssetBundleLoading.Reload<T>(cb,er,new IAssetBundleReloadSetting(false,IAssetBundleReloadSetting.loadType.AllReloadAsset));
	}
}

[Serializable]
public class IAssetBundleReloadSetting{
	public enum loadType{
		///<summary>全てロード</summary>
		AllReloadAsset
		///<summary>全てのアセットを更新</summary>
		,UpdateAssetOnly
		///<summary>アセットリストの更新のみ</summary>
		,ListDownloadOnly
	}
	public enum accessFrom{
		///<summary>アセットリストの更新で使用</summary>
		DownloadList
		///<summary>
		///リストの中身の更新で使用。このモードでは、キャッシュアクセスは無効になります
		///</summary>
		,FactoryAsset
	}
	///<summary>インターネット環境から情報を参照する</summary>
	public bool fromServer = true;
	/// <summary>リストの中身の更新。</summary>
	public loadType type = loadType.AllReloadAsset;
	/// <summary>リストもしくは中身どちらを更新するか、最初はリストから</summary>
	public accessFrom access = accessFrom.DownloadList;
	/// <summary>キャッシュを参照する/非参照</summary>
	public bool isCacheAccesss = true;
	///<summary>ネットワークインジケータを利用するか</summary>
	public bool isShowGauge;
	
	///<summary>インデックスを生成しない指定にする</summary>
	public System.Collections.Generic.Dictionary<string,ABundleHundler> entries = new System.Collections.Generic.Dictionary<string,ABundleHundler>();
	///<summary>一つ処理が終了する毎に呼ばれる</summary>
	public Action<ABundleHundler,AssetBundleDLFromXML.AddDownloadType> AddList;
	///<summary>処理が全て終了した際に呼ばれる</summary>
	public Action callback = null;
	public IAssetBundleReloadSetting(bool server = true,loadType reloadType = loadType.AllReloadAsset)
	{
		fromServer = server;
		type = reloadType;
		//ログイン前のリロード。この時点ではキャッシュを読み込まないように
		if(LoaderSetting.instance.ASSETBUNDLE_isLoginAtReady == false){
			// Before login the request never reads the cache, whatever mode was chosen; the
			// constructor reads LoaderSetting.instance, so that setting must exist before any
			// request is built.
			isCacheAccesss = false;
		}
	}
}

/// <summary>
/// アセットバンドルロケーションのユーティリティー
/// </summary>
public static class UtilityAssetBundleLoading
{
	public static bool develop {
		get {
			return LoaderSetting.instance.Debug_LoadStreaming;
		}
	}
	/// <summary>
	/// アセットイメージキャッシュのクリア
	/// </summary>
	public static void CleanCache()
	{
		// Runs in stages: calls LoadBase.isLoading(true) and clears the bundle cache directory,
		// waiting for it on BackGroundFrame's coroutine. It then deletes the saved bundle settings
		// list and reboots through OnBoot. The reboot action cleans Unity's cache and waits for
		// Caching.ready before calling the reboot's continuation.
		LoadBase.isLoading(true,"UtilityAssetBundleLoading.CleanCache");
		LocationEntityBase<BackGroundFrame>.getInstance().StartCoroutine(ClearNowCheck(() =>
		{
			SaveGameList<ABSettingFormat,ABSettingSaveJsonData>.Delete();
			
			Action<Action> about = (Action exec) =>
			{
				Debug.Log("CleanCache.callback");
				Caching.CleanCache();
				Action fire = () =>
				{
					Debug.Log("finished Caching.CleanCache()");
					exec();
				};
				boot.StartCoroutine( checkCacheReady(fire) );
			};
			boot.Reboot(about);
		}));
	}
	static System.Collections.IEnumerator ClearNowCheck(Action callback)
	{
		AssetBundleCacheIO.ClearNow(true);
		// Yielding a non-instruction value resumes next frame, so this polls once per frame until
		// the directory reports cleared.
		while(AssetBundleCacheIO.isDirectoryCreard() == false){
			yield return true;
		}
		callback();
		yield break;
	}
	static OnBoot boot
	{
		get{ return GameObject.FindObjectOfType<OnBoot>(); }
	}
	static System.Collections.IEnumerator checkCacheReady(Action callback)
	{
		while(true){
			if(Caching.ready){
				callback();
				yield break;
			}else{
				yield return true;
			}
		}
	}
	//何らかの理由で利用ロケーションをクリアしたい時に
	public static void ClearLocation()
	{
		// The tutorial flag picks the location in every AtDefaultOrTutorial helper, so one account
		// state decides which content set is cleared, reloaded or checked.
		if (Account.IsTutorial)
			LocationEntityBase<AssetBundleTutorialLoading>.ClearLocation();
		else
			LocationEntityBase<AssetBundleLoading>.ClearLocation();
	}
	/// <summary>
	/// 通常ゲームアセットロケーションのリロードを実行
	/// アセットロケーションを参照して情報を更新する。
	/// 使用する際は必要なロケーションを読み込んでから実行を行う必要があります
	/// </summary>
	public static void ReloadAtDefaultOrTutorial(Action callback,Action error=null)
	{
		if (Account.IsTutorial)
			IAssetBundleDL<AssetBundleTutorialLoading>.Reload(callback,error);
		else
			IAssetBundleDL<AssetBundleLoading>.Reload(callback,error);
	}
	public static void ReadyAtDefaultOrTutorial(Action callback,Action error = null)
	{
		if (Account.IsTutorial)
			IAssetBundleDL<AssetBundleTutorialLoading>.Ready(callback,error);
		else
			IAssetBundleDL<AssetBundleLoading>.Ready(callback,error);
	}
	/// <summary>
	/// インターネットでプリロードアセットと通常アセットを更新後、読み込みに進む
	/// 基本的にはaudio.xmlでランチャーで利用出来るアセットの定義のみのロケーションの
	/// プリロードで実行する。ローカルは削除してインターネット環境で再インストールされるまで最新バージョンを
	/// 使用する。
	/// </summary>
	/// <param name="callback"></param>
	/// <param name="error"></param>
	public static void UpdateAndReadyAtDefaultOrTutorial(Action callback,Action error = null)
	{
		if (Account.IsTutorial)
			IAssetBundleDL<AssetBundleTutorialLoading>.UpdateAndReady(callback,error);
		else
			IAssetBundleDL<AssetBundleLoading>.UpdateAndReady(callback,error);
	}
	
	/// <summary>
	/// ロードが終了しているかどうかを判定して返す
	/// </summary>
	/// <returns></returns>
	public static bool isFinishAtDefaultOrTutorial
	{
		get{
			if (Account.IsTutorial)
				return IAssetBundleDL<AssetBundleTutorialLoading>.isFinish;
			return IAssetBundleDL<AssetBundleLoading>.isFinish;
		}
	}
	
	/// <summary>
	/// 対象のアセットリードを読み込む
	/// </summary>
	/// <param name="cb">Cb.</param>
	/// <param name="OnMissingConfig">設定の読み込みに失敗した際に呼ばれる</param>
	/// <param name="setting">リロードの設定</param>
	public static void Reload<T>(Action cb,Action OnMissingConfig,IAssetBundleReloadSetting setting) where T : class
	{
		if (develop) {
			Debug.Log("call Reload @ {0}/ isLoadAsset :{1}, fromServer: {2}", typeof(T), setting.type, setting.fromServer);
		}

		Action OnLoadedConfig = () => { };
		// A missing error callback becomes a no-op so the logging below can be appended with +=;
		// combined delegates run in order, so the caller's handler runs before the log.
		if (OnMissingConfig == null) { OnMissingConfig = () => { }; }
		OnLoadedConfig += () =>
		{
			if (develop) {
				Debug.Log (".OnLoadedConfig @ {0}",typeof(T));
				}};
		OnMissingConfig += () =>
		{
			if (develop) {Debug.LogError(".OnMissingConfig @ {0}",typeof(T));}
		};
		LocationEntityBase<T>.ClearLocation();
		LocationEntityBase<T>.LoadLocation(()=>{
		});
	//*********** 通信環境から、取得するアセット情報を更新実行キュー
		string queue_name = "Reload."+ typeof(T).ToString() + cb.GetHashCode().ToString() + Time.time.ToString();
		// The check passes only on the twelfth evaluation that finds isFinish true: the
		// post-increment compares 0 through 10 against 10 as false and 11 as true.
		int counter = 0;
		int countok = 10;
		System.Func<bool> checker = () =>
		{
			if(IAssetBundleDL<T>.isFinish){
				return counter++ > countok;
			}else{
				return false;
			}
		};
		// Because isFinish is also true when no instance exists, fire checks the instance again
		// and skips cb unless it exists and is fully loaded.
		Action fire = () =>
		{
			IAssetBundleDL<T> current = LocationEntityBase<T>.getInstance() as IAssetBundleDL<T>;
			if(current != null && current.isLoadedOfAllAssets){
				cb();
			}
		};
		QueboxCollection.createQueboxAndAddQue(queue_name,checker,fire);

		IAssetBundleDL<T> instance = LocationEntityBase<T>.getInstance() as IAssetBundleDL<T>;
		instance.AddPreAction = () =>
		{
			instance.LoadSetting = setting;
			instance.LoadSetting.isShowGauge = instance.view_information();
			Debug.Log("********* instance.download {0}, {1}",typeof(T), AssetBundleDLFromXML.getController(typeof(T)));
			instance.download = AssetBundleDLFromXML.getController(typeof(T));
			
			// The first argument is true only when the setting asks for the server and
			// LoaderSetting_Method.IS_RELEASE_BUNDLE holds; the config callbacks built above
			// receive the XML result.
			instance.download.LoadXml( setting.fromServer && LoaderSetting_Method.IS_RELEASE_BUNDLE
				, instance.getCategory()
				, OnLoadedConfig
				, OnMissingConfig
			);
		};
	}
}
