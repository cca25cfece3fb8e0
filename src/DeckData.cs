using System;
using System.Collections.Generic;

/// <summary>
/// デッキ一つ (GetDeckDataAll / GetRaidDeckDataAll の行)
/// </summary>
[Serializable]
public class DeckData : ISetting
{
	public int deckId;
	public bool isMain;					// 主催デッキ
	public List<string> userInventoryIds;	// 並び順、先頭がリーダー
}
