using UnityEngine;

/// <summary>
/// チーム選択画面のボタン（出撃）
/// </summary>
public class APEvent_Lobby_DungeonTeamselect : APEvent_Lobby_ChildBase
{
	public enum objectType
	{
		None,
		btn_start,
	}

	bool isEntry;	// 開始の通信中（二重タップ防止）

	/// 選んだクエスト・助っ人・デッキでクエストを始める。断られたら押し直せる
	public void Event_Select_Entry()
	{
		if (isEntry) {
			return;
		}
		isEntry = true;
		LobbyDungeonCurrent cur = LocationEntityBase<Lobby_Dungeon>.getInstance().currentData;
		BackGroundFrame.additive_state = new LLState_QuestCheck(int.Parse(cur.current_categ_index), cur.current_part_id, cur.current_quest_id
			, cur.current_cooper, cur.current_quest_name, cur.select_deck, () => { isEntry = false; });
	}
}
