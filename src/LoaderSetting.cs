/*
 * Holds the loader configuration. Static fields are library-wide tuning shared by all code, and
 * instance fields are set on the component in the scene. LoaderSetting_Method builds every server
 * URL from this component's server_url.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ローダーの設定。シーン0に置かれるコンポーネントで、static な値はライブラリ全体の設定、
/// インスタンスの値はシーンで設定される値(サーバーURL、ルームサーバー、セーブ、キャッシュ)。
/// </summary>
public class LoaderSetting : MonoBehaviour
{
	/// <summary>
	/// Null until Awake runs; LoaderSetting_Method.urltarget_instance dereferences it on every
	/// read.
	/// </summary>
	public static LoaderSetting instance;

	public static readonly string library_version = "1.0.0";

	// メインフレームで毎フレーム回すタスク(キュー、ステート遷移、FPS表示、戻るキー)
	public static readonly IMainframeUpdateTask[] mainframe_update_task = {
		new MUTaskCheckQue(),
		new MUTaskCheckState(),
		new MUTaskCheckFps(),
		new MUTaskCheckBackKey(),
	};

	// ローダーの子オブジェクト名
	public static readonly string prefab = "Loader";
	public static bool AttatchActionsUse = false;
	public static readonly Dictionary<string, Type> AttatchActions = new Dictionary<string, Type>();

	public static float screenfilter_time = 0.3f;
	public static float check_state_interval = 0.1f;
	public static float check_fps_interval = 1.0f;
	public static float loader_remove_latetime = 0.5f;
	public static float load_streaming_sleeptime = 0.01f;
	public static string download_progress_format = "{0}%";
	public static int ACCESS_CACHE_USE_MAX = 32;

	/// <summary>
	/// Member names appear in URLs. getApiPath maps Api to {Api}{name}, AssetBundle to
	/// {Bundles}{platform}/{name}, Json to {Data}{name}.json, AssetBundleList to {Data}{name}.xml,
	/// and every other member to {Data}{member}/{name}.xml. Renaming a member changes where that
	/// stream is fetched from.
	/// </summary>
	public enum pathType
	{
		Json,
		Api,
		Prefabsetting,
		Messages,
		VSequencesetting,
		VSequenceMessages,
		AssetBundleList,
		AssetBundle,
	}
	// リリースビルドでアセットバンドルから読むストリーム
	public static readonly List<pathType> InAssetBundle = new List<pathType>();

	public enum LoggerType { LOGIN, LOGOUT, CHANGESTATE, TUTORIAL, WS_NETWORK }

	public static string assetbundle_content_id = "content";
	public static string assetbundle_content_preloadid = "preload";
	public static string assetbundle_content_tutorialid = "tutorial";
	public static string assetbundle_node = "assetbundle";
	public static string sound_asset_bgm = "sound_bgm";
	public static string sound_asset_se = "sound_se";
	public static string sound_asset_voice = "sound_voice";
	public static string banner_gacha_asset = "banner_gacha";

	// サーバー(Player の --server で設定される)
	public string server_url = "http://127.0.0.1:8080";
	/// <summary>
	/// These sit beside server_url, but LoaderSetting_Method builds its URLs from server_url alone.
	/// </summary>
	public string room_host = "127.0.0.1";
	public int room_port = 8081;

	public string android_bundleIdentifier = "com.example.game";
	public string SAVEGAME_VERSION = "1";
	public string SAVEGAME_ACCOUNT = "account";

	[Serializable]
	public class AssetBundleFilename
	{
		// 名前が Preload で終わるバンドルは状態遷移でも解放されない (ABundleHundler)
		public string preload_asset = "Preload";
	}
	public AssetBundleFilename setting_AssetBundleFilename = new AssetBundleFilename();

	public int Debug_LoadPrefab_Level = 0;
	public bool Debug_LoadStreaming = false;
	public bool Debug_LoadStreaming_LargeString = false;

	[Serializable]
	public class MainframeUpdateTaskSetting
	{
		public bool FrameRate = false;
		public bool MemoryInfo = false;
		public bool LoadingMessage = false;
	}
	public MainframeUpdateTaskSetting mIMainframeUpdateTask = new MainframeUpdateTaskSetting();

	public Font getDefaultFont;
	public int targetFrameRate = 30;
	public int expirationDelay = -1;
	public int maximumAvailableDiskSpace = -1;
	public bool ASSETBUNDLE_isLoginAtReady = true;
	public float ASSETBUNDLE_CHECK_INTERVALTIME = 60f;
	public enum AssetBundleListName { AssetBundleList }
	public AssetBundleListName Current_AssetBundleList_Name = AssetBundleListName.AssetBundleList;

	void Awake()
	{
		// Overwritten by each LoaderSetting that wakes, so the last one wins. Code that reads
		// instance before any Awake finds it null.
		instance = this;
	}
}
