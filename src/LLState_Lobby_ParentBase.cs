/*
 * Base for lobby tabs that have child screens. subStateArray exposes sub_states. changeSubState
 * walks that array, closes every open sub-state of another type, and opens or reactivates the
 * requested one.
 */
using System;

/// <summary>
/// 子の画面を持つロビーのタブ。changeSubState で子 (sub_states) を追加ステートで開き、
/// ロビーの別のステートへ移る時は開いている子を閉じる
/// </summary>
public class LLState_Lobby_ParentBase<T> : LLState_Lobby_Base<T> where T : LocationEntityBase<T>
{
	/// <summary>
	/// Empty by default, so for a tab with no children changeSubState changes nothing.
	/// </summary>
	protected ILocationLoaderOnState[] sub_states = new ILocationLoaderOnState[0];

	public LLState_Lobby_ParentBase(bool startup_setactive) : base(startup_setactive)
	{
	}

	public override ILocationLoaderOnState[] subStateArray()
	{
		return sub_states;
	}

	public override void changeSubState(Type t)
	{
		// 画面の中の切り替え (ステートでないもの) は開いている画面に任せる
		if (!typeof(ILocationLoaderOnState).IsAssignableFrom(t)) { return; }
		foreach (var s in sub_states) {
			var opened = LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance(s.GetType());
			if (s.GetType() != t) {
				if (opened != null) { LocationEntityBase<BackGroundFrame>.RemoveLocation(opened); }
			} else if (opened == null) {
				BackGroundFrame.additive_state = s;
			} else {
				// If the requested screen is already open, it is made active again and not opened
				// a second time.
				opened.callActive();
			}
		}
	}
}
