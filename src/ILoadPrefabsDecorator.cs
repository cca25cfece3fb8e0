using UnityEngine;

/// <summary>
/// LoadPrefabs が要素毎に作るデコレータ。preAction で要素を書き換え、Execute で生成物を仕上げる。
/// 設定 XML の decorat にクラス名で指定する
/// </summary>
public abstract class ILoadPrefabsDecorator
{
	public UriElement element;
	// 生成物を置く親(ローダーの親)
	public Transform parent_transform;
	public GameObject newpref;

	public abstract void preAction ();
	public abstract ILoadPrefabsDecorator Execute (GameObject created);
}
