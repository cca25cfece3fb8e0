/*
 * Clicking a map spot sets the dungeon's current part from the parent object's name and opens the
 * area selection popup.
 */
using UnityEngine;

/// <summary>
/// マップの場所 (spot_{パート}/spot)。押すとそのパートのクエスト選択 (エリア選択) を出す
/// </summary>
public class APEvent_QuestMap : MonoBehaviour
{
	public void OnClick()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		// For example, a parent named spot_3 gives part 3. A name that is not spot_ plus an
		// integer makes int.Parse throw.
		LocationEntityBase<Lobby_Dungeon>.getInstance().currentData.current_part_id = int.Parse(transform.parent.name.Replace("spot_", ""));
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_DungeonAreaSelectPopup));
	}
}
