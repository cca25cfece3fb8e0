/*
 * Fills and rotates the home characters from the main deck. InitViewReflesh resets the leader to
 * slot 0, lights its icon and fills the three chara slots. The flick and change requests only
 * start a timer of flick_time seconds, which the end-state checks compare against Time.time.
 * deckImages maps each inventory id in the main deck to a master monster image.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using LitJson;

/// <summary>
/// ホームのキャラクター: 主催デッキのモンスター (chara_01 が真ん中のリーダー charaLeaderIdx、chara_02/03 が続き)。
/// フリックで回し (動きは flick_time 秒)、icon_0N/on で今のリーダーを示す。タップでモンスターボックスを開く
/// </summary>
public class HomeCharacterController : MonoBehaviour
{
	static HomeCharacterController instance;

	public int charaLeaderIdx;
	public float flick_time = 0.3f;
	/// <summary>
	/// Holds 0 until the first request, so both end-state checks report finished from the start.
	/// </summary>
	float animEndTime;

	public static HomeCharacterController getInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	public void InitViewReflesh()
	{
		charaLeaderIdx = 0;
		SetActiveIconPos(charaLeaderIdx);
		setCharaList(gameObject);
	}

	/// <summary>
	/// All four requests set the same timer, so the direction makes no difference to timing.
	/// </summary>
	public void ReqFlickLAnim() { playAnim(); }
	public void ReqFlickRAnim() { playAnim(); }
	public void ReqChangeLAnim() { playAnim(); }
	public void ReqChangeRAnim() { playAnim(); }
	public bool IsFlickLEndState() { return Time.time >= animEndTime; }
	public bool IsFlickREndState() { return Time.time >= animEndTime; }

	void playAnim()
	{
		animEndTime = Time.time + flick_time;
	}

	public void SetActiveIconPos(int idx)
	{
		for (int i = 0; i < 3; i++) {
			Transform on = transform.Find("icon_0" + (i + 1) + "/on");
			if (on != null) { on.gameObject.SetActive(i == idx); }
		}
	}

	/// <summary>
	/// root の下の chara_01..03 にリーダーから順にデッキのモンスターの絵を入れる (いなければ隠す)
	/// </summary>
	public void setCharaList(GameObject root)
	{
		List<string> images = deckImages();
		for (int i = 0; i < 3; i++) {
			Transform chara = root.transform.Find("chara_0" + (i + 1));
			if (chara == null) { continue; }
			bool has = images.Count > 0;
			// Rotates from the leader. With 2 images and charaLeaderIdx 1, chara_01, chara_02 and
			// chara_03 get images 1, 0 and 1.
			if (has) { chara.GetComponent<UISprite>().spriteName = images[(charaLeaderIdx + i) % images.Count]; }
			// With no images every slot's sprite is disabled, so the previous image is not left
			// showing.
			chara.GetComponent<UISprite>().enabled = has;
		}
	}

	static List<string> deckImages()
	{
		// Takes the first deck flagged isMain in the table's enumeration order. If no deck is
		// flagged, the method returns an empty list.
		DeckData deck = ISettingGetter<JsonData_GetDeckDataAll, DeckData>.GetAll().Values.FirstOrDefault(d => d.isMain);
		Dictionary<string, MstMonster> mst = MstMonster.GetAll();
		List<string> images = new List<string>();
		if (deck == null || deck.userInventoryIds == null) { return images; }
		foreach (string id in deck.userInventoryIds) {
			TrnMonster trn = ISettingGetter<JsonData_LobbyMonster, TrnMonster>.table(id);
			// Skips ids that have no lobby monster row or no master entry, so the list can be
			// shorter than the deck.
			if (trn != null && mst.ContainsKey(trn.inventoryId)) { images.Add(mst[trn.inventoryId].image); }
		}
		return images;
	}

	public void OnCardClick()
	{
		APEvent_Lobby_Home.callInformationWindow(typeof(LLState_Lobby_Monster));
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_MonsterCardBox));
	}
}
