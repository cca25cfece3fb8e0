/*
 * Each frame, it advances TutorialWindowController's shared static step counters when the player
 * finishes an action the window cannot see: picking a helper or finishing the gacha. It does
 * nothing while there is no window or the step is NONE. The mIsWindowActive flag decides whether
 * SetActive is called on the window every frame.
 */
using UnityEngine;
using Step = TutorialWindowController.eTutorialStep;

/// <summary>
/// ロビーのチュートリアル (保存のステップが BREAK か FRIEND の間 Lobby に付く)。ウィンドウが閉じていれば今のステップのセリフで開き、
/// ウィンドウでは進まない二つの受け渡し (チーム選択で助っ人が決まった、ガチャでカードが出た) で次のステップへ進める
/// </summary>
public class LobbyTutorialSystem : SystemBase<LobbyTutorialSystem>
{
	// 保存するチュートリアルのステップ (Account.getTutorial.Step)
	public enum step
	{
		BREAK = 2,	// 1戦目の後
		FRIEND,		// 2戦目の後
		EVOLUTION,	// チュートリアルの後
	}

	public bool mIsWindowActive;

	void Update()
	{
		TutorialWindowController window = SystemBase<TutorialWindowController>.Instance;
		if (window == null || TutorialWindowController.mStep == Step.NONE) {
			return;
		}
		// A helper is chosen on the team select screen while the draw child is hidden, so step,
		// text and frame move forward together and the window is flagged to go on.
		if (TutorialWindowController.mStep == Step.FRIENDSELECT && !window.transform.Find("draw").gameObject.activeSelf
			&& GameObject.Find("Lobby_DungeonTeamselect") != null && LocationEntityBase<Lobby_Dungeon>.getInstance().currentData.current_cooper != null) {
			TutorialWindowController.mStep++;
			TutorialWindowController.mTextStep++;
			TutorialWindowController.mFrameStep++;
			TutorialWindowController.isNextStep = true;
		} else if (TutorialWindowController.mStep == Step.GACHAENTER && LocationEntityBase<GetCard>.getInstance() != null && LocationEntityBase<GetCard>.getInstance().isProgressFinish) {
			// ガチャで出たのがチュートリアルのカード
			Account.GetTutorialCard();
			TutorialWindowController.mStep = Step.GACHAGET;
			TutorialWindowController.mTextStep = TutorialWindowController.eTutorialTextStep.GACHAGET;
			window.ActiveWindow(true);
			window.TouchWallActive(true);
			mIsWindowActive = false;
		}
		if (!mIsWindowActive) {
			window.SetActive();
		}
	}

	public void EndTutorial()
	{
		LocationEntityBase<TutorialBattleUI>.ClearLocation();
		Destroy(this);
	}
}
