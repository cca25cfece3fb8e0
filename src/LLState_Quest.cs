/*
 * Opens the Quest field with QuestMainMenu on top and hands the telegram to Quest once it has
 * loaded. Close clears the menu before the field closes.
 */
using UnityEngine;

/// <summary>
/// クエスト（バトル）のステート。Quest（フィールド）と QuestMainMenu（UI）を開く
/// </summary>
public class LLState_Quest : LLState_Base<Quest>
{
	public LLState_Quest( QuestCheckTelegram telegram, bool restart = false )
	{
		callback += () => {
			LocationEntityBase<Quest>.getInstance().setTelegram(telegram);
		};
	}

	public override void Execute ()
	{
		base.Execute ();
		// The menu load is requested after the base has started opening Quest.
		LocationEntityBase<QuestMainMenu>.LoadLocation(null);
	}

	public override void Close ()
	{
		// The menu is cleared first, the reverse of the order in which Execute opened the two.
		LocationEntityBase<QuestMainMenu>.ClearLocation();
		base.Close ();
	}
}
