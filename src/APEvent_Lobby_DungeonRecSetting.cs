/*
 * Shows and toggles whether battles are recorded: both choice buttons write LobiRecSetting.isRec
 * and redraw the label, and the open button moves to the setting screen.
 */
using System;

/// <summary>
/// Lobi の録画の設定を開き (Event_Select_RecSetting)、バトルを録画するか (LobiRecSetting.isRec)。Label_rec は "APEvent_Lobby_DungeonRecSetting.Rec" (しない,する)
/// </summary>
class APEvent_Lobby_DungeonRecSetting : APEvent_Lobby_ChildBase
{
	protected override Type backState()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		return typeof(LLState_Lobby_Dungeon);
	}

	void Start()
	{
		show();
	}

	// 設定画面を開くボタン (ダンジョンタブ) にはラベルが無い。Start の時はまだ画面の下に付いていないこともあるので、文言は設定画面のものを読む
	void show()
	{
		UnityEngine.Transform label = transform.Find("Label_rec");
		if (label != null) {
			// The message holds two comma-separated words, and isRec true picks the second.
			// Objects without Label_rec skip this.
			label.GetComponent<UILabel>().text = Messages.get(LocationEntityBase<Lobby_DungeonRecSetting>.getInstance().transform, "APEvent_Lobby_DungeonRecSetting.Rec").Split(',')[LobiRecSetting.isRec ? 1 : 0];
		}
	}

	private void Event_Select_RecSetting()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		changeState(typeof(LLState_Lobby_DungeonRecSetting));
	}

	private void Event_Select_RecOn()
	{
		set(true);
	}

	private void Event_Select_RecOff()
	{
		set(false);
	}

	void set(bool rec)
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		LobiRecSetting.isRec = rec;
		// Redrawn at once so the label follows the flag without reopening.
		show();
	}
}
