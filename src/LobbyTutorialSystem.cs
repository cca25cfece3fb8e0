using UnityEngine;
using Step = TutorialWindowController.eTutorialStep;

/// <summary>
/// ロビーのチュートリアル (保存のステップが BREAK か FRIEND の間 Lobby に付く)。ウィンドウが閉じていれば今のステップのセリフで開き、
/// ウィンドウでは進まない二つの受け渡し (助っ人を選んでチーム選択が出た、ガチャでカードが出た) で次のステップへ進める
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
		if (TutorialWindowController.mStep == Step.FRIENDSELECT && GameObject.Find("Lobby_DungeonTeamselect") != null) {
			TutorialWindowController.mStep++;
			TutorialWindowController.mTextStep++;
			TutorialWindowController.mFrameStep++;
			TutorialWindowController.isNextStep = true;
		} else if (TutorialWindowController.mStep == Step.GACHAENTER && LocationEntityBase<GetCard>.getInstance() != null) {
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
