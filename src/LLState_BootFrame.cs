/// <summary>
/// Boot state that, when constructed with forceOpen true (the default), calls ExecBootInitial
/// before the base Execute. ExecBootInitial resets shared loading, dialog, mask, queue and
/// prefab-limiter state. Because it is public and static, it can be called without an instance. The
/// back button does nothing.
/// </summary>
public class LLState_BootFrame : LLState_Base<BootFrame>
{
	public bool isInitialize;
	public LLState_BootFrame (bool forceOpen = true) : base()
	{
		isInitialize = forceOpen;
	}

	#region IExecuteState overrides

	public override void Execute () {

		if (isInitialize) {
			ExecBootInitial ();
		}

		base.Execute ();
	}

	// オレンジボックスは表示されないので、コールバック。
	// デフォルトの指定を使用するとエラーリターンされるかも・・・
	public override void OnBackButton () {
	}
	#endregion

	public static void ExecBootInitial () {
		Debug.Log ("<color=ff0000>++++++++++++++++++++++++ ExecBootInitial +++++++++++++++++++++++++++++</color>");
		LoadBase.Reset();
		LoadStreamAccessManager.Clear ();
		UtilityAssetBundleLoading.ClearLocation ();
		AssetBundleDLFromXML.ClearLoaderHundles ();
		DialogController.setActive (false);
		DialogLoadingController.setActive (false, null);
		ScreenMaskController.Clear ();
		Singleton<QueboxCollection>.ClearInstance ();
		OneTimeMaskManager.ClearMask ();
		FactoryPrefabFromUriElement.ClearLoadLimiter ();
	}
	
}
