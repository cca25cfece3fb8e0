/*
 * Coop quest tab: its static members read Lobby_Coop.currentData, so they return null or do
 * nothing while no Lobby_Coop exists; one button opens the matching list and back returns to quest
 * selection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 協力クエストのタブ (IAPEvent_Lobby_Coop が付ける)。画面の部品は Lobby_Coop.currentData に持つ。
/// 画面がなければ何もしない
/// </summary>
public class APEvent_Lobby_Coop : APEvent_Lobby_ChildBase
{
	public enum objectMainType { Main }
	public enum objectType { None }

	static LobbyCoopCurrent current
	{
		get {
			Lobby_Coop coop = LocationEntityBase<Lobby_Coop>.getInstance();
			return coop != null ? coop.currentData : null;
		}
	}

	public static Dictionary<objectMainType, GameObject> listMainObject
	{
		get { return current != null ? current.listMainObject : null; }
	}

	/// <summary>
	/// 開いていたパネル (listObject) を閉じる
	/// </summary>
	public static void panelReset()
	{
		if (current == null) { return; }
		// Only hides the panels; entries stay in listObject, and null entries are skipped.
		foreach (GameObject go in current.listObject.Values) {
			if (go != null) { go.SetActive(false); }
		}
	}

	// 協力クエストの一覧 (部屋を作る・探す) へ
	void Event_Select_Matching()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		changeState(typeof(LLState_Lobby_CoopMatching));
	}

	// 戻るとクエスト選択
	protected override Type backState()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		return typeof(LLState_Lobby_QuestMode);
	}

	// 画面の部品を登録する。パラメータは objectMainType の名前
	void Attach_MainObject(LPDSendMessageTelegram args)
	{
		// Enum.Parse throws for a parameter that is not an objectMainType name, and Main is the
		// only one; a repeated name replaces the earlier object.
		current.listMainObject[(objectMainType)Enum.Parse(typeof(objectMainType), args.Parameter)] = args.gameObject;
	}
}
