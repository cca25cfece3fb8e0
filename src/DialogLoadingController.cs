/*
 * setActive stores the bundle loader and shows or hides the window, doing nothing without an
 * instance. While the window is active, Update rewrites the progress label every frame; the int
 * cast cuts the percent, so a progress of 0.456 shows as 45 through
 * LoaderSetting.download_progress_format.
 */
using UnityEngine;

/// <summary>
/// アセットバンドルのダウンロード中に出すダイアログ。window を表示し、progress にダウンロードの進み具合を出す
/// </summary>
public class DialogLoadingController : SystemBase<DialogLoadingController>
{
	public GameObject window;
	public UILabel progress;
	// 全てのアセットをダウンロードする時 true
	public bool isAllDownload;
	LoadAssetBundles_Containts hundle;

	public static DialogLoadingController getInstance ()
	{
		return Instance;
	}

	public static void setActive (bool active, LoadAssetBundles_Containts h)
	{
		if (Instance == null) { return; }
		Instance.hundle = h;
		Instance.window.SetActive (active);
	}

	void Update ()
	{
		if (progress != null && hundle != null && window.activeSelf) {
			progress.text = string.Format (LoaderSetting.download_progress_format, (int)(hundle.progress * 100));
		}
	}
}
