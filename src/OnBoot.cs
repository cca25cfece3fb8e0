/*
 * Boot component: Awake starts the SDKs and analytics, Start loads the BackGroundFrame location
 * that hosts all state changes, and Reboot tears the game down in two timed steps before reloading
 * scene 0.
 */
using UnityEngine;
using System;
using Analytics;
using Com.Fennera.SDK;



public class OnBoot : MonoBehaviour {
static readonly string bootmessage = string.Format("Awake of URIL v{0}\n  Powerd By Evnodor.Co.,Ltd. .HanakoExample",LoaderSetting.library_version);

	private Action<Action> callback;

	void Awake(){
		FacebookManager.initFacebook();

		FenneraSDK.Setup();
		FenneraSDK.Init("GBS", false);
		FenneraSDK.Debug(false);

		FTConfig.LogFacebookInstallCount();

        // 5ROCKS検証起動目的
        if (LoaderSetting.instance.android_bundleIdentifier.Contains("gbs2"))
        {
            // Sent only when the Android bundle identifier contains that marker.
            FiveRocksManager.SendNewAppIdEvent();
        }

		/*Flurry*/MonoSingleton<Flurry>.Instance.StartSession(string.Empty, "<FLURRY_API_KEY>");
		/*Flurry*/MonoSingleton<Flurry>.Instance.LogEvent("launch");
		Debug.Log(bootmessage);
	}
	void OnApplicationPause (bool pauseStatus)
	{
		// Counts a login on resume only, and only once a game user id is set.
		if(!pauseStatus && Account.Param.gameuser_id != null && Account.Param.gameuser_id.Length > 0){
			FenneraSDK.CountUniqueLogin(Account.Param.gameuser_id, "1");
		}
	}

    void Start () {
		LocationEntityBase<BackGroundFrame>.LoadLocation(()=>{});
	}


	public void Reboot(Action<Action> act){
		Debug.LogWarning("********************* Reboot start *********************");
		LLState_BootFrame.ExecBootInitial();
		callback = act;
		// step1 runs 1.5 seconds later and schedules step2 half a second after that.
		Invoke("step1", 1.5f);
	}
	void step1 ()
	{
		Debug.LogWarning("step1");
		LocationEntityBase<AssetBundlePreLoading>.ClearLocation();
		UtilityAssetBundleLoading.ClearLocation();
		LocationEntityBase<MonsterManager>.ClearLocation();
		LocationEntityBase<OwnerProfileManager>.ClearLocation();

		// Needs the background instance still loaded; it is cleared only in step2.
		foreach (var item in LocationEntityBase<BackGroundFrame>.getInstance().additive_state_collect) {
			item.Close();
		}
		var s = LocationEntityBase<BackGroundFrame>.getInstance().state;
		if(s != null){s.Close();}
		AssetBundleDLFromXML.UnloadAll(true, true, true);
		if(NGUITools.FindCameraForLayer(LayerMask.NameToLayer("UINGUI")) != null){
			NGUITools.FindCameraForLayer(LayerMask.NameToLayer("UINGUI")).enabled = false;
		}

		Invoke("step2", 0.5f);
	}
	void step2 ()
	{
		Debug.LogWarning("step2");
		Singleton<QueboxCollection>.ClearInstance();
		// Unity's Destroy takes effect at the end of the frame, so deactivating first stops the
		// object at once.
		LocationEntityBase<BackGroundFrame>.getInstance().gameObject.SetActive(false);
		LocationEntityBase<BackGroundFrame>.ClearLocation();

		ABundleHundler.caching_root_remove();
		AssetBundleDLFromXML.Reset();
		LoaderAttatch.Reset();

		Action act = ()=>{
			Debug.Log("... LoadLevel");
			Application.LoadLevel(0);
		};
		// A caller's callback receives the reload action and decides when to run it; without one,
		// the scene reloads at once.
		if(callback != null){ callback(act);}
		else{ act();}
	}
}
