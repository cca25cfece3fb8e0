/*
 * Runs the main lobby screen's repeating asset-bundle check. When all lobby progress has finished,
 * the action queued in AutoComponentPostAction resets the new-asset flag, starts the
 * ReloadAssetBundle coroutine and marks the lobby as loaded. After that, OnApplicationPause
 * restarts the coroutine on each resume. The coroutine waits until no dialog or load is active. It
 * then shows the jump-to-title dialog, stops once new assets are known, or starts a check whose
 * callback offers a reboot. The NowAssetBundleCheckingOrNearTimeChecked flag and its timestamp
 * allow at most one check per configured interval.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Lobby : LocationDefault<Lobby>
{

    /// <summary>
    /// Only the queued post-load action sets this, and until then OnApplicationPause ignores
    /// resumes.
    /// </summary>
    private bool isLobbyLoadEnd = false;
    private bool _NowAssetBundleCheckingOrNearTimeChecked = false;
    /// <summary>
    /// Set once the jump-to-title dialog has been shown. Nothing here clears it, so later runs of
    /// ReloadAssetBundle stop at the check for it.
    /// </summary>
    private bool isJumpToTitled = false;
    public bool NowAssetBundleCheckingOrNearTimeChecked
    {
        get
        {
            // True while the flag is set, or while fewer than ASSETBUNDLE_CHECK_INTERVALTIME
            // seconds have passed since the last write. Example: with an interval of 60 and a
            // write at time t, this reads true until t+60, even if false was written.
            return _NowAssetBundleCheckingOrNearTimeChecked || (DateTime.Now - lastAssetBundleCheckTime).TotalSeconds < LoaderSetting.instance.ASSETBUNDLE_CHECK_INTERVALTIME;
        }
        set
        {
            this._NowAssetBundleCheckingOrNearTimeChecked = value;
            // Every write, true or false, restamps the time, so clearing the flag still starts a
            // new interval.
            this.lastAssetBundleCheckTime = DateTime.Now;
        }
    }
    /// <summary>
    /// MinValue makes the elapsed time huge, so the first read is false unless the flag has been
    /// set.
    /// </summary>
    DateTime lastAssetBundleCheckTime = DateTime.MinValue;
    public override void AutoComponentPostAction()
    {
        // Time.time and the hash code keep the key distinct between instances and between calls.
        string key = "Lobby.AutoComponentPostAction." + this.GetHashCode() + "." + Time.time;
        System.Func<bool> predicate = () =>
        {
            if (LLState_Lobby.isProgressFinishAll()) return true;
            else return false;
        };
        System.Action action = () =>
        {
            AssetBundleDLFromXML.NewAssetLoadedReset();//変数を最新に変更する
            // Started by name so that StopCoroutine("ReloadAssetBundle") in OnApplicationPause can
            // stop it.
            StartCoroutine("ReloadAssetBundle");
            isLobbyLoadEnd = true;
            Debug.Log("************** isLobbyLoadEnd **************");
        };
        QueboxCollection.createQueboxAndAddQue(key, predicate, action);
        base.AutoComponentPostAction();
    }

    //画面が開いている間でリロードしたときの処理
    void _ReloadAssetBundleCallback()
    {
        // Clearing the flag here also restamps lastAssetBundleCheckTime, so the next check waits a
        // full interval.
        NowAssetBundleCheckingOrNearTimeChecked = false;
        Debug.Log("AssetBundleDLFromXML.instance.NewAsset.Count :{0}", AssetBundleDLFromXML.instance.NewAsset.Count);
        if (AssetBundleDLFromXML.isNewAssetLoaded)
        {
            // The message is split on commas for the dialog. Its callback reboots through
            // LLState_BootFrame(true) and closes the dialog.
            DialogController.setActive(Messages.get(BackGroundFrame.getInstance().transform, "Lobby._ReloadAssetBundleCallback").Split(','), () =>
              {
                  BackGroundFrame.next_state = new LLState_BootFrame(true);
                  DialogController.setActive(false, false);
              });
        }
    }
    void JumpToTitleOfParameteUserProfile()
    {
        DialogController.setActive(Messages.get(BackGroundFrame.getInstance().transform, "Lobby.JumpToTitleOfParameteUserProfile").Split(','), () =>
        {
            BackGroundFrame.next_state = new LLState_BootFrame(true);
            DialogController.setActive(false, false);
        });
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (isLobbyLoadEnd == false) { return; }
        // Unity passes false on resume. Stopping first means only one named ReloadAssetBundle
        // runs.
        if (pauseStatus == false)
        {
            StopCoroutine("ReloadAssetBundle");
            StartCoroutine("ReloadAssetBundle");
        }
    }


    IEnumerator ReloadAssetBundle()
    {
        // During the tutorial, no check loop runs at all.
        if (Account.IsTutorial) { yield break; }
        while (true)
        {
            yield return new WaitForSeconds(1);
            Debug.Log("* check.ReloadAssetBundle");
            // Waits while a dialog, a load or the login notice state is active, checking again
            // every second.
            while (DialogController.IsActiveDialog || LoadStreamAccessManager.isLoading() || BackGroundFrame.getInstance().getAdditionStateInstance(typeof(LLState_LoginNotice))!=null || LoadBase.isLoading())
            {
                yield return new WaitForSeconds(1);
            }

            //ジャンプしてよい状態では強制タイトル戻してタイトルジャンプメッセージを表示する form ver.iPhone
            if (isJumpToTitled) break;
            if (ParameterUserProfile.isJumpToTitle())
            {
                isJumpToTitled = true;
                JumpToTitleOfParameteUserProfile();
                break;
            }


            // If new assets are already known, the callback's dialog deals with them, so the loop
            // ends.
            if (AssetBundleDLFromXML.isNewAssetLoaded) break;

            if (NowAssetBundleCheckingOrNearTimeChecked == false)
            {
                NowAssetBundleCheckingOrNearTimeChecked = true;
                UtilityAssetBundleLoading.ReadyAtDefaultOrTutorial(_ReloadAssetBundleCallback);
                Debug.Log("...ReloadAssetBundle called");
            }
            // Waits a full interval before the next pass, and the getter's time limit still
            // applies then.
            yield return new WaitForSeconds(LoaderSetting.instance.ASSETBUNDLE_CHECK_INTERVALTIME);
        }
    }

    protected override ILoadStreamUserCollection<Lobby> getLSUserCollectionClass()
    {
        // The as-cast gives null if the stored object is not that interface type.
        return collection as ILoadStreamUserCollection<Lobby>;
    }

    //メンバー変数の初期化用
    object _collection = null;
    object collection
    {
        get
        {
            if (_collection == null)
            {
                // Created on the first read and tied to this component's gameObject.
                _collection = new LSUser_Lobby<Lobby>()
                {
                    gameObject = gameObject
                };
            }
            return _collection;
        }
    }
    #region 　各自のゲーム専用のメソッド

    public void CallLogSend()
    {
        // Stopping before starting means at most one ExecLogSend started from here is running.
        StopCoroutine("ExecLogSend");
        StartCoroutine("ExecLogSend");
    }

    IEnumerator ExecLogSend()
    {
        yield break;
    }
    #endregion
}
