using System;

/// <summary>
/// 開催中の合成キャンペーン (GetCombineCampaign の行)
/// </summary>
[Serializable]
public class CombineCampaign : ISetting
{
	public int campaignId;
	public string name;
	public float rate;			// 合成の経験値の倍率
	public string endDate;
}
