/*
 * Plain data holder with discharge number, gacha type and group ID.
 */
using UnityEngine;

/// <summary>
/// 抽選の演出情報。"_productioninfo" オブジェクトに付き、結果画面が探す
/// </summary>
public class GachaProductionInfo : MonoBehaviour
{
	public int m_DischargeNumber;
	public string m_GachaType;
	public int m_GroupID;
}
