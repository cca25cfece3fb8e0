/*
 * The constructor appends an action to the inherited callback that starts asset bundle
 * downloading. It runs a full reload when fixDownload is requested or ASSETBUNDLE_isLoginAtReady
 * is false, and an update-and-ready pass otherwise. Execute and Close raise and lower a loading
 * indicator under one handle. When no error handler is given, download errors show a dialog whose
 * submit button closes it and returns to the boot state.
 */
using UnityEngine;

public class LLState_AssetBundleWaiting : LLState_Base<AssetBundleWaiting>
{
	/// <summary>
	/// The same object is passed to both isLoading calls, so the raise in Execute and the lower in
	/// Close refer to one handle.
	/// </summary>
	object loaderhundle = "LLState_AssetBundleWaiting.loading";
	public LLState_AssetBundleWaiting (System.Action addcallback, System.Action OnErrorConfig = null, bool fixDownload = false) : base()
	{
		callback = (System.Action)System.Delegate.Combine(callback, new System.Action(()=> {
			System.Action ncallback = addcallback;
			// When the flag is off, fixDownload is forced true, so the loading dialog is told to
			// show all downloads and the reload branch runs.
			if (!LoaderSetting.instance.ASSETBUNDLE_isLoginAtReady ) {
				fixDownload = true;
				ncallback = new System.Action(()=> {
					addcallback();
				});
			}
			if (DialogLoadingController.getInstance () != null) {
				DialogLoadingController.getInstance ().isAllDownload = fixDownload;
			}
			if (fixDownload) {
				UtilityAssetBundleLoading.ReloadAtDefaultOrTutorial(ncallback, OnErrorConfig ?? OnErrorConfigDefault);
			} else if (LoaderSetting.instance.ASSETBUNDLE_isLoginAtReady ) {
				UtilityAssetBundleLoading.UpdateAndReadyAtDefaultOrTutorial(ncallback, OnErrorConfig ?? OnErrorConfigDefault);
			} else {
				UtilityAssetBundleLoading.ReloadAtDefaultOrTutorial(ncallback, OnErrorConfig ?? OnErrorConfigDefault);
			}

		}));
	}
	#region IExecuteState overrides

	public override void Close () {
		LoadBase.isLoading (false, loaderhundle);
		base.Close ();
	}
	public override void Execute () {
		LoadBase.isLoading (true, loaderhundle);
		base.Execute ();
	}
	

	public override void OnBackButton () {
		BackGroundFrame.next_state = new LLState_BootFrame ();
	}
	

	#endregion
	void OnErrorConfigDefault() {
		// The message is split on commas: entries 0 and 1 become the dialog text and entry 3 the
		// submit label.
		var strtsmessage = Messages.get (LocationEntityBase<BackGroundFrame>.getInstance ().transform, "ILoadJsonUserNlib.getMessage", "0", "xmls").Split (',');
		DialogController.setActive (new string[]{
			strtsmessage[0],
			strtsmessage[1]
		}, new System.Collections.Generic.Dictionary<DialogController.selector, DialogController.Customize>{
			{
				DialogController.selector.submit,
				new DialogController.Customize(){ 
					text = strtsmessage[3],
					action = ()=>{
						System.Action addcallback =()=>{
							BackGroundFrame.next_state = new LLState_BootFrame ();
						};
					DialogController.setActive(false,addcallback);
					}
				}
			}
		});
	}
}
