using System;

/// <summary>
/// ホームのバナー (GetBannerInfoData の行)。android_url があればブラウザ、なければ state の画面へ
/// </summary>
[Serializable]
public class BannerList : ISetting
{
	public string image;		// スプライト名 (末尾の _番号 はガチャのグループ)
	public string state;		// 開く LLState_Lobby_* の名前
	public string android_url;
}
