/*
 * Shows the single frame_N child that matches the given number and hides the other frame_
 * children. The wall child is switched through isWall, and selecting a frame sets
 * TutorialWindowController.isNextStep.
 */
using UnityEngine;

/// <summary>
/// チュートリアルで押す場所を光らせる枠。子 frame_{番号} を一つだけ出し、isWall で子 wall (ほかの場所へのタッチを止める) を出す。
/// 光った枠を押すと TutorialWindowController が次へ進む。枠なし (0) ならウィンドウと一緒に隠れる (IsHide)
/// </summary>
public class TutorialFrameController : SystemBase<TutorialFrameController>
{
	int mFrame;

	public bool isWall
	{
		get { return transform.Find("wall").gameObject.activeSelf; }
		set { transform.Find("wall").gameObject.SetActive(value); }
	}

	public bool IsHide
	{
		// True only after SetActive(0) or before any SetActive call.
		get { return mFrame == 0; }
	}

	public void SetActive(int frame)
	{
		mFrame = frame;
		gameObject.SetActive(true);
		foreach (Transform t in transform) {
			if (t.name.StartsWith("frame_")) {
				// A number with no matching child hides every frame, as 0 does.
				t.gameObject.SetActive(t.name == "frame_" + frame);
			}
		}
	}

	void Event_Select_Frame()
	{
		TutorialWindowController.isNextStep = true;
	}
}
