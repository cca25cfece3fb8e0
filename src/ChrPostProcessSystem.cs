using UnityEngine;

/// <summary>
/// キャラの描画後処理。LPDAppQuestSystem がバトルの管理オブジェクトに付ける（描画しないので何もしない）
/// </summary>
public class ChrPostProcessSystem : MonoBehaviour
{
}
