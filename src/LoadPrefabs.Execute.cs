/*
 * Coroutine that builds elements one at a time, yielding a frame while customlimiter holds and
 * while the factory is still loading. Each element's result is stored under its original item and
 * marked finished only after post actions, child content and any Destroy.
 */
using UnityEngine;
using System.Collections;

public partial class LoadPrefabs
{
	/// <summary>
	/// 要素を順番に一つずつ読み込む(デコレータの PostAction は要素の順に走る)。
	/// 生成物は要素名を付けてローダーの親の下に置く。全て終わればローダーを外す
	/// </summary>
	IEnumerator Execute (UriElement[] list)
	{
		foreach (UriElement item in list) {
			while (customlimiter (this)) {
				yield return true;
			}
			// 見つからないデコレータ名はエラーを出して既定のものにする
			ILoadPrefabsDecorator lpd = getLPDecorate (item.decorat) ?? new LPDDefault ();
			lpd.element = item;
			lpd.parent_transform = transform.parent;
			lpd.preAction ();
			// preAction may replace the element, so the rest of the loop reads it back from the
			// decorator.
			UriElement element = lpd.element;

			FactoryPrefabFromUriElement factory = new FactoryPrefabFromUriElement ();
			StartCoroutine (factory.LoadFromUriElement (element, this));
			while (!factory.result.loaded) {
				yield return true;
			}

			GameObject go = factory.result.gameObject;
			// find は既存の子、instantiate="false" はアセットなので、名前も親も変えない
			if (go != null && element.find == null && isInstiate (element)) {
				if (element.name != null) {
					go.name = element.name;
				}
				go.transform.parent = transform.parent;
			}
			// Keyed by the original item, not by any element that preAction swapped in. It is
			// stored even when go is null.
			LoadResult [item] = new LoadResultFormat (){ gameObject = go };
			if (go != null) {
				nowexecuteLPD (lpd, item);
				if (element.childcontent != null) {
					executeChildcontent (element, go, element.childcontent);
				}
				if (element.Destroy) {
					Destroy (go);
				}
			}
			LoadResult [item].finished = true;
		}
		startQue_LoadPrefabRoot ();
	}
}
