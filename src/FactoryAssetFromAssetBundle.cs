/*
 * loadAsync is a coroutine: it clears isLoaded and LoadAsyncResult, gets the bundle's handler from
 * AssetBundleDLFromXML, reloads the bundle through it if it is not in memory, then loads the named
 * asset asynchronously. Callers poll isLoaded, which turns true on every path, failure included,
 * where LoadAsyncResult stays null. Contains and load are synchronous and only look at bundles
 * already in the table.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// アセットバンドルからアセットを読む。バンドルが読み込まれていなければ、リストにある
/// ものなら (キャッシュかダウンロードで) 読み込んでから。assetname が null ならバンドルだけ
/// </summary>
public class FactoryAssetFromAssetBundle<T> where T : Object
{
	public bool isLoaded = false;
	public T LoadAsyncResult = null;

	public IEnumerator loadAsync(string bundlename, string assetname, bool instantiate, bool log = false)
	{
		isLoaded = false;
		LoadAsyncResult = null;
		ABundleHundler h = AssetBundleDLFromXML.instance != null ? AssetBundleDLFromXML.instance.hundle(bundlename) : null;
		if (h != null && h.assetbundle == null) {
			IAssetBundleReloadSetting setting = new IAssetBundleReloadSetting(true, IAssetBundleReloadSetting.loadType.AllReloadAsset);
			setting.access = IAssetBundleReloadSetting.accessFrom.FactoryAsset;
			h.SetSetting(setting);
			// Waits for the handler's own load coroutine before the bundle is checked again below.
			yield return h.isToLoadCoroutine();
		}
		if (h == null || h.assetbundle == null) {
			Debug.LogError("FactoryAssetFromAssetBundle: bundle {0} is not loaded", bundlename);
		} else if (assetname != null) {
			AssetBundleRequest request = h.assetbundle.LoadAssetAsync(assetname, typeof(T));
			yield return request;
			T asset = request.asset as T;
			// With instantiate the caller gets a new copy, and otherwise the loaded asset itself;
			// a missing or wrongly typed asset gives null.
			LoadAsyncResult = (instantiate && asset != null) ? Object.Instantiate(asset) as T : asset;
		}
		if (log) {
			Debug.Log("FactoryAssetFromAssetBundle: {0}/{1} -> {2}", bundlename, assetname, LoadAsyncResult);
		}
		isLoaded = true;
	}

	public bool Contains(string bundlename, string assetname)
	{
		AssetBundle b = AssetBundleDLFromXML.instance != null ? AssetBundleDLFromXML.instance.table(bundlename) : null;
		return b != null && assetname != null && b.Contains(assetname);
	}

	public T2 load<T2>(string bundlename, string assetname) where T2 : Object
	{
		AssetBundle b = AssetBundleDLFromXML.instance != null ? AssetBundleDLFromXML.instance.table(bundlename) : null;
		return b != null ? b.LoadAsset<T2>(assetname) : null;
	}
}
