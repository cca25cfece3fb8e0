using UnityEngine;

/// <summary>
/// 別の設定 XML の id で選んだリストを、target の下のローダーで読み込む
/// </summary>
public class UriListInclude
{
	public LoadPrefabs loader;

	public UriListInclude LoadConfigure(GameObject target, string xmlname, string index)
	{
		GameObject go = LoaderAttatch.CreateAutoComponentObject(target, false);
		loader = go.AddComponent<LoadPrefabs>().setCustomConfigure(xmlname).setChildnodeFromIndex(index);
		return this;
	}
}
