/*
 * Row handler that turns its own object name back into a quest id, stores the id and shown name in
 * Lobby_Dungeon.currentData, then opens team selection.
 */
using UnityEngine;

/// <summary>
/// パートのクエスト一覧の一行 (:item.{クエスト id:0000}、子 Label_name がクエスト名)。選ぶとそのクエストのチーム選択へ
/// </summary>
public class APEvent_Lobby_DungeonSubMenu : MonoBehaviour
{
	public void Event_Select_EntryOf_MenuSub_Item()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		LobbyDungeonCurrent cur = LocationEntityBase<Lobby_Dungeon>.getInstance().currentData;
		// For the name :item.0012 this yields 12.
		cur.current_quest_id = int.Parse(name.Substring(":item.".Length));
		cur.current_quest_name = transform.Find("Label_name").GetComponent<UILabel>().text;
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_DungeonTeamselect));
	}
}
