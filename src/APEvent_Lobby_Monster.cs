/*
 * Routes monster-tab buttons to their states by name.
 */
using System;
using UnityEngine;

/// <summary>
/// モンスタータブのメニュー：ボタン btn_{画面} から LLState_Lobby_Monster{画面} へ。
/// 子画面の戻るボタン (Event_Select_Back) はモンスタータブへ
/// </summary>
class APEvent_Lobby_Monster : APEvent_Lobby_ChildBase
{
	protected override Type backState()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		return typeof(LLState_Lobby_Monster);
	}

	void Event_Select_Menu(GameObject button)
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		// btn_Kyouka loses its prefix and resolves to LLState_Lobby_MonsterKyouka; a name with no
		// such class gives null from Type.GetType.
		changeState(Type.GetType("LLState_Lobby_Monster" + button.name.Substring("btn_".Length)));
	}
}
