using UnityEngine;

/// <summary>
/// 読み込み中のシンボル。LoadBase の読み込み状態が変わる度に View が呼ばれる(インスタンスが無い間は何もしない)
/// </summary>
public class LoaderSymbolController : SystemBase<LoaderSymbolController>
{
	public enum eType { NORMAL, LONG }
	public eType UIType = eType.NORMAL;
	// 表示を切り替える子(このコンポーネントの GameObject は常にアクティブにしておく)
	public GameObject symbol;

	public static void View (bool view)
	{
		if (Instance != null && Instance.symbol != null) {
			Instance.symbol.SetActive (view);
		}
	}
}
