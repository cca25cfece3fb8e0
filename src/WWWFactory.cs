/*
 * Copies a stream user's type, URL, bundle name and post values in the constructor, and Connect,
 * run as a coroutine, then starts one request. For asset bundles with a usable local cache it
 * waits for the cache load and keeps it in assetBundleCacheRequest; with no cache, or no bundle
 * from it, it falls back to a WWW download. API calls post every form value as a string, and other
 * types use a plain GET.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// ILoadStreamUser の読み込み時点の内容 (種類・URL・送信値) から通信を作る。
/// Connect は wwwResponse (WWW) か assetBundleCacheRequest (ローカルキャッシュのバンドル) の
/// どちらかを入れる
/// </summary>
public class WWWFactory
{
	public ILoadStreamUser user;
	public LoaderSetting.pathType streamtype;
	public string url;
	public string filename;
	public string assetbundlename;
	public Dictionary<string, object> form_collection;

	public WWW wwwResponse;
	public LoadAssetBundle.CreateRequestFromByte assetBundleCacheRequest;

	public WWWFactory(ILoadStreamUser u)
	{
		user = u;
		streamtype = u.getStreamType();
		url = u.path;
		// Example: "data/item.json" gives "item".
		filename = Path.GetFileNameWithoutExtension(url);
		assetbundlename = u.assetbundle != null ? u.assetbundle.name : null;
		form_collection = u.getPostMessage();
		foreach (WwwPostParam p in u.wwwForm) {
			// wwwForm entries are applied after getPostMessage, so a key that is in both takes the
			// wwwForm value.
			form_collection[p.key] = p.value;
		}
	}

	public IEnumerator Connect()
	{
		if (streamtype == LoaderSetting.pathType.AssetBundle) {
			// 使えるキャッシュがあればそこから。なければダウンロード
			if (assetbundlename != null && ABundleHundler.IsCachingUsedFromWWWFactory(assetbundlename)) {
				LoadAssetBundle.CreateRequestFromByte cache = LoadAssetBundle.LoadFromLocalCache(this, null);
				while (!cache.isDone) {
					// Yields one frame at a time until the cache request finishes.
					yield return null;
				}
				if (cache.assetBundle != null) {
					assetBundleCacheRequest = cache;
					yield break;
				}
			}
			// Only a LoadAssetBundles_Containts user can take this path, since the as cast gives
			// null for any other type.
			wwwResponse = (user as LoadAssetBundles_Containts).createWWW(url);
		} else if (streamtype == LoaderSetting.pathType.Api) {
			WWWForm form = new WWWForm();
			foreach (KeyValuePair<string, object> p in form_collection) {
				// A null value is sent as an empty string.
				form.AddField(p.Key, p.Value != null ? p.Value.ToString() : string.Empty);
			}
			wwwResponse = new WWW(url, form);
		} else {
			wwwResponse = new WWW(url);
		}
	}
}
