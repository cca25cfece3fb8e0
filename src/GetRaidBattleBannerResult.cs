using System;

/// <summary>
/// ホームに出すレイドのバナー (GetRaidBattleBanner)。開催中でなければ空
/// </summary>
[Serializable]
public class GetRaidBattleBannerResult
{
	public string homeImage;	// スプライト名
	public string homeAtlas;	// アトラスのプレハブ名
	public string homeBundle;	// アトラスのあるアセットバンドル (ロード済みのもの)
}
