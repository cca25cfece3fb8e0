using UnityEngine;

/// <summary>
/// バトル中の文字表示の置き場所と雛形。LPDAppLabeling が設定する
/// </summary>
public class AppLabeling
{
	public static GameObject effect_layerObject;
	public static GameObject effect_labelObject;
}
