using UnityEngine;

/// <summary>
/// エフェクトの管理。LPDAppQuestSystem・LPDGachaResultEffect が付ける（描画しないので何もしない）
/// </summary>
public class EffectControlSystem : MonoBehaviour
{
}
