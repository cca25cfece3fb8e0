/*
 * Loads one asset bundle per handler. Load(h) stores the handler, builds the API path from its
 * name and loads through LoadAssetBundle, and setParams keeps the result in data. createWWW
 * fetches from the server each time unless a subclass overrides it.
 */
using UnityEngine;

/// <summary>
/// アセットバンドル一つの読み込み (ABundleHundler ごと)。
/// isCacheLoader のものは名前ごとのキャッシュ確認の入れ物 (IsCacheChecked / IsCachingUsed)
/// </summary>
public class LoadAssetBundles_Containts : ILoadStreamUser
{
	/// <summary>
	/// These flags are only stored here for a loader used as the per-name cache record.
	/// </summary>
	public bool isCacheLoader = false;
	public bool IsCacheChecked = false;
	public bool IsCachingUsed = false;
	public AssetBundle data;

	public override LoaderSetting.pathType getStreamType()
	{
		return LoaderSetting.pathType.AssetBundle;
	}

	public string getPath(string name)
	{
		return LoaderSetting_Method.getApiPath(name, getStreamType());
	}

	public void Load(ABundleHundler h)
	{
		assetbundle = h;
		// The handler must be stored before Load(), which reads its name for the path.
		Load();
	}

	public override void Load()
	{
		Load<AssetBundle, LoadAssetBundle>(getPath(assetbundle.name));
	}

	public override void setParams<T>(T val)
	{
		// data is null when the value is not an AssetBundle.
		data = val as AssetBundle;
	}

	/// <summary>
	/// 毎回サーバーから取得する
	/// </summary>
	public virtual WWW createWWW(string url)
	{
		return new WWW(url);
	}
}
