/*
 * Runs the stone purchase flow as a Shop sub-state. Once Purchase loads, it opens the age check.
 * changeState swaps among the three Purchase screens by clearing all of them and loading the one
 * asked for. Any other type removes this state, and Close clears the screens before the base
 * closes Purchase.
 */
using System;

/// <summary>
/// 石の購入 (Shop のサブステート)。Purchase を開いて年齢確認から始め、Purchase 内の画面 (PurchaseConfirmAge /
/// PurchaseSelectProduct / PurchaseHistory) を changeState で切り替える。ロビーの他の画面へ移る時は自分を外す
/// </summary>
public class LLState_Purchase : LLState_Base<Purchase>
{
	public LLState_Purchase() : base()
	{
		callback += () => changeState(typeof(PurchaseConfirmAge));
	}

	public void changeState(Type t)
	{
		// A request for this state itself does nothing, so the open screen stays.
		if (t == typeof(LLState_Purchase)) {
			return;
		}
		// For example, changeState(typeof(LLState_Lobby_Shop)) lands here and removes the state.
		if (t != typeof(PurchaseConfirmAge) && t != typeof(PurchaseSelectProduct) && t != typeof(PurchaseHistory)) {
			LocationEntityBase<BackGroundFrame>.RemoveLocation(this);
			return;
		}
		// Clearing all three screens first keeps at most one screen loaded at a time.
		closeScreens();
		if (t == typeof(PurchaseConfirmAge)) {
			LocationEntityBase<PurchaseConfirmAge>.LoadLocation(null);
		} else if (t == typeof(PurchaseSelectProduct)) {
			LocationEntityBase<PurchaseSelectProduct>.LoadLocation(null);
		} else {
			LocationEntityBase<PurchaseHistory>.LoadLocation(null);
		}
	}

	void closeScreens()
	{
		LocationEntityBase<PurchaseConfirmAge>.ClearLocation();
		LocationEntityBase<PurchaseSelectProduct>.ClearLocation();
		LocationEntityBase<PurchaseHistory>.ClearLocation();
	}

	public override void Close()
	{
		// The screens are cleared before base.Close so that none of them outlives Purchase.
		closeScreens();
		base.Close();
	}

	public override void OnBackButton()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		// Back returns to the Shop tab state.
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Shop));
	}
}
