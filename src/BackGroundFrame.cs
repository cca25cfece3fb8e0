/*
 * Runs the main frame location that holds the screen fade filters and applies queued state
 * changes. Other code sets next_state or the additive state fields, each proxying the singleton,
 * and checkState applies them in priority order. On load it sets up plugins and platform player
 * settings, reloads the preload bundle location from local data and loads the preload prefab
 * bundle. It reports ready only once that preload content is present, and afterwards schedules the
 * boot state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class BackGroundFrame : LocationDefault<BackGroundFrame>
{
	//初期の状態を決定するステート
	private ILocationLoaderOnState	_next_state = null;
	public static ILocationLoaderOnState next_state
	{
		get {
			return getInstance()._next_state;
		}
		set {
			getInstance()._next_state = value;
		}
	}
	//非同期ロードした状態を上書きするためのステート
	private List<ILocationLoaderOnState>	_additive_state_list = new List<ILocationLoaderOnState>();
	public static List<ILocationLoaderOnState> additive_state_list
	{
		get {
			return getInstance()._additive_state_list;
		}
		set {
			// The setter appends the given items instead of replacing the list, and ignores them
			// while a location change is flagged.
			if(isChangeLocation == false){
				foreach(var l in value){
					getInstance()._additive_state_list.Add(l);
				}
			}
		}
	}

	//非同期ロードした状態を上書きするためのステート
	public static ILocationLoaderOnState additive_state
	{
		get {
			// Reads return the first queued additive state; writes enqueue one more, so a set is
			// not seen by the next get unless the list was empty.
			return (getInstance()._additive_state_list.Count > 0) ? getInstance()._additive_state_list.ElementAt(0) : null;
		}
		set {
			if(isChangeLocation == false){
				getInstance()._additive_state_list.Add(value);
			}
		}
	}

	//非同期ロードした状態を上書きするためのステート
	private ILocationLoaderOnState	_additive_state_single = null;
	public static ILocationLoaderOnState additive_state_single
	{
		get {
			return getInstance()._additive_state_single;
		}
		set {
			if(isChangeLocation == false){
				getInstance()._additive_state_single = value;
			}
		}
	}

	/// <summary>
	/// 画面を暗転するブラックフィルター
	/// </summary>
	public enum ScreenFilter{ScreenFilter,ScreenBlack,ScreenWhite}
	/// <summary>
	/// 画面の各ブラックフィルター
	/// </summary>
	public Dictionary<string,GameObject> screenfiler = new Dictionary<string, GameObject>();
	/// <summary>
	/// ロード文字表示
	/// </summary>
	public UILabel progress_view_object;
	/// <summary>
	/// ロケーション変更フラグ
	/// </summary>
	public static bool isChangeLocation = false;

	/// <summary>
	/// プリロード用アセットバンドルのファイル名を参照する
	/// </summary>
	private string asset_preload
	{
		get{return LoaderSetting.instance.setting_AssetBundleFilename.preload_asset;}
	}

	void Start()
	{
		isChangeLocation = false;
		foreach(var l in LoaderSetting.mainframe_update_task){
			StartCoroutine(l.play(null));
		}
	}
	
	public static void ScreenAlpha(float set)
	{
		getScreenMaskObject(ScreenFilter.ScreenBlack).GetComponentInChildren<TweenAlpha>().value = set;
	}
	/// <summary>
	/// 暗転フィルターを取得する
	/// </summary>
	/// <param name="filter"></param>
	/// <returns></returns>
	public static GameObject getScreenMaskObject(ScreenFilter filter = ScreenFilter.ScreenBlack)
	{
		// Filters are keyed by the enum name, e.g. ScreenFilter.ScreenBlack looks up
		// "ScreenBlack"; an unregistered filter gives null.
		return (getInstance().screenfiler.ContainsKey(filter.ToString())) ? getInstance().screenfiler[filter.ToString()] : null;
	}
	/// <summary>
	/// 暗転フェーダーを取得する
	/// </summary>
	/// <param name="filter"></param>
	/// <returns></returns>
	public static ACIFader getScreenFader(ScreenFilter filter = ScreenFilter.ScreenBlack)
	{
		GameObject go = getScreenMaskObject(filter);
		return (go != null) ? go.GetComponentInChildren<ACIFader>() : null;
	}
	
	/// <summary>
	/// メインフレームの状態を完全にリセットする!
	/// </summary>
	public static void Reset()
	{
		next_state = null;
		getInstance().screenfiler.Clear();
	}
	override public string AutoComponentName()
	{
		return name;
	}
	override public bool AutoComponentPreActionFinished()
	{
		// The instance check is needed because isFinish alone is also true when no preload
		// location exists; the table check waits for the preload bundle loaded in
		// AutoComponentPreAction.
		return ( 
			LocationEntityBase<AssetBundlePreLoading>.getInstance() != null 
			&& AssetBundlePreLoading.isFinish
			&& (AssetBundleDLFromXML.instance.table(asset_preload) != null)
		);
	}

	override public void AutoComponentPreAction()
	{
	//プラグインセットアップ
		PluginInterface.Initialize();
		//パディング値、セーフエリア取得
		IPlayerSetting exec = Application.platform == RuntimePlatform.Android ? new PlayerSetting_Android() : Application.platform == RuntimePlatform.IPhonePlayer ? (IPlayerSetting)new PlayerSetting_iOS() : new PlayerSettingStandalone();
		exec.execute();
		Debug.Log("load PlayerSetting  ...{0}",exec);
		
//ランチャー起動時点でクリア対象のファイルが無ければすぐにスキップされます
		AssetBundleCacheIO.ClearNow(false);
//ランチャーではインターネットからダウンロードした情報を上書きする
		IAssetBundleDL<AssetBundlePreLoading>.ReloadLocal(()=>{
			
			// Starts only after the preload location reports all assets loaded, which is when
			// ReloadLocal's callback fires.
			StartCoroutine(new FactoryPrefabFromAssetBundle().loadAsync(this.asset_preload, null, false, false));

			Debug.Log("AssetBundlePreLoading. ReloadLocal. ok");
		},null);

		base.AutoComponentPreAction();
	}
	
	/// <summary>
	/// アセットの読み込みが終了した時点で実行されます
	/// </summary>
	override public void AutoComponentPostAction()
	{
		// Hooked before base runs so the boot state is queued for checkState once loading ends.
		OnLoaded += () => {
			next_state = new LLState_BootFrame(false);
		};
		base.AutoComponentPostAction();
		
	}
	/// <summary>
	/// メインフレームのステートチェック実行
	/// </summary>
	public static void checkState()
	{
		if(getInstance() == null){return;}//未起動で実行
		
		//ステートは各ステートマシンからセットされる
		if (next_state != null)
		{
			// Moving to the boot state while a state is already active is logged as a logout;
			// every other change is logged as a state change.
			if(next_state.GetType() == typeof(LLState_BootFrame)
				&& getInstance().state != null ){
				
				AppLogger.Write(LoaderSetting.LoggerType.LOGOUT,next_state);
			}else{
				AppLogger.Write(LoaderSetting.LoggerType.CHANGESTATE,next_state);
			}
			ChangeLocation(next_state);
			// A full change discards any pending additive states, so they are not replayed on the
			// new location.
			if(additive_state_list != null){
				additive_state_list.Clear();
			}
			if(additive_state_single != null){
				additive_state_single = null;
			}

			next_state = null;
		}
		else if(additive_state_list.Count > 0)
		{
			// Additive states apply only on a call with no next_state, all queued ones at once,
			// before the single additive state gets its turn.
			foreach( var as1 in additive_state_list)
			{
				AdditiveLocation(as1);
			}
			additive_state_list.Clear();
		}
		else if(additive_state_single != null)
		{
			AdditiveLocationSingle(additive_state_single);
			additive_state_single = null;
		}
	}
	
	/// <summary>
	/// エディター開発用メモリ解放の強制動作
	/// </summary>
	[ContextMenu("DoUnloadUnusedAssets")]
	private void DoUnloadUnusedAssets()
	{
		Resources.UnloadUnusedAssets();
	}
}
