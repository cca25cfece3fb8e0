using UnityEngine;

/// <summary>
/// Unity のキャッシュを使うアセットバンドルの読み込み (同じ版・CRC ならキャッシュから)
/// </summary>
public class LoadAssetBundles_WWWContaints : LoadAssetBundles_Containts
{
	public override WWW createWWW(string url)
	{
		return WWW.LoadFromCacheOrDownload(url, assetbundle.version, assetbundle.crc);
	}
}
