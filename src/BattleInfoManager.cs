using UnityEngine;

/// <summary>
/// バトル情報の表示管理。LPDAppQuestSystem がバトルの管理オブジェクトに付ける
/// </summary>
public class BattleInfoManager : MonoBehaviour
{
}
