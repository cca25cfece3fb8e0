/// <summary>
/// 起動画面のデバッグメニュー。確認用の画面 (サウンド・アセットバンドル・ストーリー) を開く。各画面の戻るキーで起動画面へ戻る
/// </summary>
public class APEvent_BootFrame : AttachPrefabEvent_Base
{
	/// <summary>
	/// 読み込み時: デバッグビルドでだけ出す
	/// </summary>
	private void Attach_Debug(LPDSendMessageTelegram args)
	{
		args.gameObject.SetActive(Debug.isDebugBuild);
	}

	private void Event_Select_SoundPlayer()
	{
		// Each select handler only stores a fresh viewer state in BackGroundFrame.next_state and
		// switches nothing itself, so a later press overwrites an earlier one.
		BackGroundFrame.next_state = new LLState_SoundPlayer();
	}

	private void Event_Select_AssetBundleViewer()
	{
		BackGroundFrame.next_state = new LLState_AssetBundleViewer();
	}

	private void Event_Select_VSequenceViewer()
	{
		BackGroundFrame.next_state = new LLState_VSequenceViewer();
	}
}
