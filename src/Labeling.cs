using UnityEngine;

/// <summary>
/// キャプション演出の対象(LPDLabeling が最後に読み込んだものを入れる)
/// </summary>
public static class Labeling
{
	public static GameObject effect_layerObject;
	public static GameObject effect_labelObject;
}
