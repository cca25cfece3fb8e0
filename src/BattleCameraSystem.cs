using UnityEngine;

/// <summary>
/// バトルのカメラ制御。LPDAppQuestSystem がバトルの管理オブジェクトに付ける（描画しないので何もしない）
/// </summary>
public class BattleCameraSystem : MonoBehaviour
{
}
