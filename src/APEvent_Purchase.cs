/*
 * Drives the LLState_Purchase that runs as an addition state of the BackGroundFrame. The age
 * choice is stored on the Purchase location before moving on to product selection.
 */
using System;
using UnityEngine;

/// <summary>
/// 購入画面のボタン。年齢のボタンは名前が PaymentControll.SelectAge の値 (under16 / over16 / over20)
/// </summary>
class APEvent_Purchase : APEvent_Lobby_ChildBase
{
	protected override Type backState()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		return typeof(LLState_Lobby_Shop);
	}

	private void Event_Select_Age(GameObject button)
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		// Enum.Parse is case-sensitive and throws ArgumentException when the button name is not a
		// SelectAge member.
		LocationEntityBase<Purchase>.getInstance().SetAge((PaymentControll.SelectAge)Enum.Parse(typeof(PaymentControll.SelectAge), button.name));
		purchaseState.changeState(typeof(PurchaseSelectProduct));
	}

	private void Event_Select_History()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		purchaseState.changeState(typeof(PurchaseHistory));
	}

	static LLState_Purchase purchaseState {
		get { return LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance<LLState_Purchase>(); }
	}
}
