/*
 * Turns a downloaded response into an AssetBundle and writes the raw bytes to AssetBundleCacheIO,
 * keyed by the bundle's settings. LoadFromLocalCache rebuilds a bundle from those stored bytes
 * through CreateRequestFromByte, which also handles missing or broken data. Text responses are
 * rejected.
 */
using System;
using UnityEngine;

/// <summary>
/// 通信の結果をアセットバンドルにする。ダウンロードしたバイト列は AssetBundleCacheIO に残し、
/// 次からは LoadFromLocalCache でそこから作る
/// </summary>
public class LoadAssetBundle : ILoadStreamingAssets
{
	/// <summary>
	/// バイト列からのバンドル作成。バイト列がない・壊れているときは assetBundle が null
	/// </summary>
	public class CreateRequestFromByte
	{
		AssetBundleCreateRequest request;

		public CreateRequestFromByte(byte[] data)
		{
			try {
				// Null data makes no request, so isDone reads true and assetBundle reads null.
				request = data != null ? AssetBundle.CreateFromMemory(data) : null;
			} catch (Exception e) {
				// A thrown error is only logged and leaves request null, with the same result as
				// null data.
				Debug.LogWarning("CreateRequestFromByte: {0}", e.Message);
			}
		}

		public bool isDone { get { return request == null || request.isDone; } }
		public AssetBundle assetBundle { get { return request != null ? request.assetBundle : null; } }
	}

	public static CreateRequestFromByte LoadFromLocalCache(WWWFactory factory, Action<AssetBundle> callback)
	{
		ABundleHundler h = factory.user.assetbundle;
		// Without a handler no cache read is made, and the bundle comes out null.
		CreateRequestFromByte request = new CreateRequestFromByte(h != null ? AssetBundleCacheIO.Read(new ABSettingFormat().Set(h)) : null);
		if (callback != null) {
			// The callback gets assetBundle at once, and the request is also returned so callers
			// can poll isDone.
			callback(request.assetBundle);
		}
		return request;
	}

	/// <summary>
	/// キャッシュから作ったバンドルを読み込み元に渡す
	/// </summary>
	public void ExtensionCoroutineAction<T>(T bundle, Action<T> callback) where T : class
	{
		callback(bundle);
	}

	protected override void ExecuteAction<T>(Action<T> callback, WWW www)
	{
		AssetBundle bundle = www.assetBundle;
		if (bundle == null) {
			// A non-bundle response throws before anything is cached.
			throw new Exception("not an asset bundle: " + www.url);
		}
		ABundleHundler h = info.From.assetbundle;
		if (h != null) {
			// The bytes are written only when the source has a handler, and the same handler is
			// the key that LoadFromLocalCache reads.
			AssetBundleCacheIO.Write(new ABSettingFormat().Set(h), www.bytes);
		}
		callback(bundle as T);
	}

	protected override void ExecuteAction<T>(Action<T> callback, string str)
	{
		throw new NotSupportedException("asset bundle from text");
	}
}
