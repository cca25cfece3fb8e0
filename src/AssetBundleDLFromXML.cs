/*
 * Loads the asset bundles named in an XML list, with one controller GameObject per requesting
 * type. LoadXml reads the list from disk or the server, and setParams saves server copies. get
 * walks the entries under content_id/node and, for each one, notes an update, skips it or loads
 * it. Results go to the shared hundles table and to the saved history that AssetBundleCacheIO
 * reads. UnloadAll, ClearLoaderHundles and Reset release state at increasing depth.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

/// <summary>
/// アセットバンドルリスト (XML) を読み、コンテンツ (content_id) ごとのバンドルを
/// キャッシュかダウンロードで読み込む。リストの形:
/// &lt;AssetBundleList&gt;&lt;preload&gt;&lt;assetbundle value="Preload" version="1" CRC_Standalone="0" CONTENTS_CRC_Standalone="0"/&gt;&lt;/preload&gt;…
/// 読み込んだバンドル (ABundleHundler) は名前ごとに全コントローラー共通の表に置く
/// </summary>
public class AssetBundleDLFromXML : ILoadXmlUser
{
	/// <summary>
	/// AddList に渡す : リストで更新を見つけただけ / ダウンロードした / キャッシュから読んだ
	/// </summary>
	public enum AddDownloadType { ListOnly, Download, Cache }

	public static readonly LoaderSetting.pathType mytype = LoaderSetting.pathType.AssetBundleList;

	/// <summary>
	/// One controller per Type key. getController replaces one whose GameObject was destroyed.
	/// </summary>
	static Dictionary<Type, AssetBundleDLFromXML> controllers = new Dictionary<Type, AssetBundleDLFromXML>();
	/// <summary>
	/// Shared by every controller and keyed by bundle name. A later load of the same name replaces
	/// the entry.
	/// </summary>
	static Dictionary<string, ABundleHundler> hundles = new Dictionary<string, ABundleHundler>();
	/// <summary>
	/// Read lazily by SaveDataOfAssetBundleHistory and dropped by Reset.
	/// </summary>
	static SaveGameList<ABSettingFormat, ABSettingSaveJsonData> history;

	/// <summary>
	/// 最後に使われたコントローラー
	/// </summary>
	public static AssetBundleDLFromXML instance;
	/// <summary>
	/// 読み込み中のバンドル名 → 終わったか (読み込み表示を消す判定)
	/// </summary>
	public static Dictionary<string, bool> information_reserve_collection = new Dictionary<string, bool>();
	/// <summary>
	/// リストの確認 (ListDownloadOnly) で見つかった新しいバンドル
	/// </summary>
	public List<ABundleHundler> NewAsset = new List<ABundleHundler>();
	string category;

	public static bool isNewAssetLoaded
	{
		get { return instance != null && instance.NewAsset.Count > 0; }
	}

	public static void NewAssetLoadedReset()
	{
		if (instance != null) { instance.NewAsset.Clear(); }
	}

	public static AssetBundleDLFromXML getController(Type t)
	{
		AssetBundleDLFromXML c;
		// c == null is also true for a destroyed controller, because Unity objects compare equal
		// to null after destruction.
		if (!controllers.TryGetValue(t, out c) || c == null) {
			GameObject go = new GameObject(t.Name);
			go.transform.parent = ABundleHundler.caching_root.transform;
			c = controllers[t] = go.AddComponent<AssetBundleDLFromXML>();
		}
		// Every call, even for an existing controller, makes it the instance that isNewAssetLoaded
		// reads.
		return instance = c;
	}

	public override LoaderSetting.pathType getStreamType()
	{
		return mytype;
	}

	/// <summary>
	/// fromServer でなければ、前にサーバーから読んで残したリストを使う (なければサーバーから)
	/// </summary>
	public void LoadXml(bool fromServer, string category, Action onLoaded, Action onMissing)
	{
		this.category = category;
		setAction(onLoaded, onMissing);
		string local = AssetBundleCacheIO.listFile(category);
		// For example, with fromServer false and list/{category}.xml present, the saved copy is
		// read. Otherwise Load fetches the list by category.
		if (!fromServer && System.IO.File.Exists(local)) {
			LoadPath("file://" + local);
		} else {
			Load(category);
		}
	}

	public override void setParams<T>(T val)
	{
		base.setParams<T>(val);
		// A list read from a file: URL is not written back, so only server copies replace the
		// saved list.
		if (data != null && !path.StartsWith("file:")) {
			AssetBundleCacheIO.WriteList(category, data.OuterXml);
		}
	}

	public SaveGameList<ABSettingFormat, ABSettingSaveJsonData> SaveDataOfAssetBundleHistory
	{
		get {
			if (history == null) { history = SaveGameList<ABSettingFormat, ABSettingSaveJsonData>.read(); }
			return history;
		}
	}

	public ABundleHundler hundle(string name)
	{
		ABundleHundler h;
		// A null name returns null, because TryGetValue throws on a null key.
		return (name != null && hundles.TryGetValue(name, out h)) ? h : null;
	}

	public AssetBundle table(string name)
	{
		ABundleHundler h = hundle(name);
		return h != null ? h.assetbundle : null;
	}

	/// <summary>
	/// isToLoadCoroutine の結果。読み込めたバンドルは履歴に残す
	/// </summary>
	public void setToLoadList(string name, ABundleHundler h)
	{
		// A failed load leaves the previous history entry for this name in place.
		if (h.assetbundle == null) { return; }
		// Removing by name first keeps one history entry per bundle. That way, only the newest
		// version's cache file survives AssetBundleCacheIO.Clear.
		SaveDataOfAssetBundleHistory.list.RemoveAll(c => c.name == name);
		SaveDataOfAssetBundleHistory.list.Add(new ABSettingFormat().Set(h));
		// The whole history is stored after each bundle that loads.
		SaveGameList<ABSettingFormat, ABSettingSaveJsonData>.store(SaveDataOfAssetBundleHistory);
	}

	/// <summary>
	/// content_id の node 要素のバンドルを setting.type に従って読み込み、終わったら cb
	/// (ListDownloadOnly : 更新を NewAsset に入れるだけ、UpdateAssetOnly : 更新のあるものだけ、
	/// AllReloadAsset : すべて)
	/// </summary>
	public void get(Action cb, string content_id, string node, IAssetBundleReloadSetting setting)
	{
		setting.callback = cb;
		// The callback is stored on the setting and called after the coroutine has visited every
		// entry, even when there is no list.
		StartCoroutine(getCoroutine(content_id, node, setting));
	}

	IEnumerator getCoroutine(string content_id, string node, IAssetBundleReloadSetting setting)
	{
		if (data == null) {
			Debug.LogWarning("AssetBundleDLFromXML: no list for {0}", content_id);
		}
		// For example, content_id Main and node assetbundle give //Main/assetbundle. The empty
		// fallback lets the loop run zero times, so the callback still fires.
		XmlNodeList list = data != null ? data.SelectNodes("//" + content_id + "/" + node) : new XmlDocument().ChildNodes;
		foreach (XmlElement e in list) {
			ABundleHundler h = new ABundleHundler().Set(e);
			h.SetSetting(setting);
			setting.entries[h.name] = h;
			// This result decides below whether the entry counts as updated and should be
			// downloaded.
			bool download = h.isEntrieSafe();
			if (setting.type == IAssetBundleReloadSetting.loadType.ListDownloadOnly) {
				// NewAsset holds one entry per name across calls until NewAssetLoadedReset clears
				// it.
				if (download && NewAsset.All(c => c.name != h.name)) {
					NewAsset.Add(h);
					if (setting.AddList != null) { setting.AddList(h, AddDownloadType.ListOnly); }
				}
				continue;
			}
			// 読み込み済みで更新のないもの、UpdateAssetOnly で更新のないものはそのまま
			ABundleHundler old = hundle(h.name);
			// An entry with no update is skipped when a loaded bundle of that name exists, or in
			// UpdateAssetOnly mode. In AllReloadAsset mode with nothing loaded, it still loads,
			// from cache.
			if (!download && ((old != null && old.assetbundle != null) || setting.type == IAssetBundleReloadSetting.loadType.UpdateAssetOnly)) {
				continue;
			}
			if (old != null && old.assetbundle != null) {
				// Unload(false) frees the old bundle but keeps assets already taken from it.
				old.assetbundle.Unload(false);
			}
			hundles[h.name] = h;
			// 同じ名前のキャッシュ確認の入れ物を作り直す
			h.isReloadable = true;
			h.UpdateCache();
			information_reserve_collection[h.name] = false;
			// Entries load one after another. The next entry waits for this coroutine to finish.
			yield return StartCoroutine(h.isToLoadCoroutine());
			information_reserve_collection[h.name] = true;
			// Reports whether the bundle came from a download or from the cache.
			if (setting.AddList != null) { setting.AddList(h, download ? AddDownloadType.Download : AddDownloadType.Cache); }
		}
		if (setting.callback != null) { setting.callback(); }
	}

	/// <summary>
	/// ロケーション切り替えごと : 残す指定 (dontUnload) 以外のバンドルを外す
	/// </summary>
	public static void UnloadAll()
	{
		UnloadAll(false, false, false);
	}

	/// <summary>
	/// all : 残す指定のものも、objects : 読み込んだアセットも、forget : 表からも消す
	/// </summary>
	public static void UnloadAll(bool all, bool objects, bool forget)
	{
		// The copy lets forget remove entries from hundles while the loop runs.
		foreach (ABundleHundler h in hundles.Values.ToList()) {
			// For example, UnloadAll() keeps dontUnload bundles, while UnloadAll(true, ...)
			// releases them too.
			if (h.dontUnload && !all) { continue; }
			if (h.assetbundle != null) { h.assetbundle.Unload(objects); }
			h.assetbundle = null;
			// 次に使うとき読み込み直せるようにする
			h.isReloadable = true;
			h.UpdateCache();
			h.isLoadEntry = false;
			if (forget) { hundles.Remove(h.name); }
		}
	}

	/// <summary>
	/// 読み込み途中のものを止める (読み込んだバンドルは残す)
	/// </summary>
	public static void ClearLoaderHundles()
	{
		// This halts get loops part way, so the unfinished entries are removed below and load
		// afresh next time.
		foreach (AssetBundleDLFromXML c in controllers.Values) {
			if (c != null) { c.StopAllCoroutines(); }
		}
		foreach (ABundleHundler h in hundles.Values.Where(c => c.assetbundle == null).ToList()) {
			hundles.Remove(h.name);
		}
		information_reserve_collection.Clear();
		ABundleHundler.isStatickLoadEntry = null;
	}

	/// <summary>
	/// 再起動 : すべて忘れる
	/// </summary>
	public static void Reset()
	{
		// Loads stop first, then the tables, cached history and current instance are dropped. The
		// controller GameObjects are not destroyed here.
		ClearLoaderHundles();
		controllers.Clear();
		hundles.Clear();
		history = null;
		instance = null;
	}
}
