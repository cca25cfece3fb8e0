/*
 * Switches the lobby to a target sub-state and keeps the overlay states in step with it.
 * changeState passes the target to the lobby state. When the target is a child of a sub-state that
 * is not present as an addition state, it first switches to that parent and hands the real switch
 * to a coroutine. That coroutine waits for loading and tweens before calling changeState again. A
 * gacha target first runs ReLoadGachaList, which gates the switch through isReloadFinish. Static
 * fields carry the pending target, its coroutine and its loading handle between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class APEvent_Lobby_ChildBase : AttachPrefabEvent_Base
{
	/// <summary>
	/// ReLoadGachaList sets this when the settings need no reload. changeState reads it to let a
	/// gacha switch go on, and changeStatePost clears it after that switch.
	/// </summary>
	public static bool isReloadFinish;

	protected virtual Type backState()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		return typeof(LLState_Lobby);
	}

	private static bool isInside(Type t)
	{
		return LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance(t) != null;
	}

	protected virtual Type backStateToHome()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		APEvent_Lobby_Home.callInformationWindow(typeof(LLState_Lobby_Home));
		return typeof(LLState_Lobby_Home);
	}

	public static void changeState(Type t)
	{
		// StartCoroutine runs the reload up to its first yield. When no reload is needed the flag
		// is already set, so the switch goes on in this call. Otherwise the call returns here, and
		// the coroutine calls changeState again once loading ends.
		if (t == typeof(LLState_Lobby_Gasha))
		{
			LocationEntityBase<Lobby>.getInstance().StartCoroutine(ReLoadGachaList());
			if (!isReloadFinish)
			{
				return;
			}
		}
		Debug.Log("change state >> {0}", t.ToString());
		changeStatePre(t);
		APEvent_Lobby.InterPredicate = null;
		LLState_Lobby stateInstance = LocationEntityBase<BackGroundFrame>.getInstance().getStateInstance<LLState_Lobby>();
		stateInstance.changeSubState(t);
		foreach (ILocationLoaderOnState iLocationLoaderOnState in stateInstance.subStateArray())
		{
			// A sub-state that lists the target among its children, but is not yet present, has to
			// be entered first. The recursive call enters it, and the loop stops after the
			// deferred switch is scheduled.
			if (iLocationLoaderOnState.subStateArray().Where((ILocationLoaderOnState c) => c.GetType() == t).Count() > 0 && !isInside(iLocationLoaderOnState.GetType()))
			{
				changeState(iLocationLoaderOnState.GetType());
				_toChangeStateType = t;
				// Only one deferred switch runs at a time; a newer request replaces the pending
				// one, and _toChangeStateType is overwritten with the newer target. The stopped one
				// never reaches its end, so its loading handle is ended here.
				if (currentToChangeState != null)
				{
					LocationEntityBase<Lobby>.getInstance().StopCoroutine(currentToChangeState);
					LoadBase.isLoading(false, currentToChangeStateHundle);
				}
				currentToChangeState = _toChangeState();
				LocationEntityBase<Lobby>.getInstance().StartCoroutine(currentToChangeState);
				break;
			}
			// Sub-states that are already present pass the target on, so their nested children
			// switch as well.
			if (isInside(iLocationLoaderOnState.GetType()))
			{
				iLocationLoaderOnState.changeSubState(t);
			}
		}
		changeStatePost(t);
	}

	private static void changeStatePre(Type t)
	{
		now_state = t.ToString();
	}

	private static void changeStatePost(Type t)
	{
		// An open purchase overlay follows every switch.
		if (LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance<LLState_Purchase>() != null)
		{
			LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance<LLState_Purchase>().changeState(t);
		}
		if (t == typeof(LLState_Lobby_Dungeon))
		{
			APEvent_Lobby_Dungeon.Event_Select_ChangeCategory();
		}
		if (t == typeof(LLState_Lobby_Gasha))
		{
			// Clearing the flag makes the next gacha switch run the reload check again.
			isReloadFinish = false;
			LLState_Lobby_GachaResult additionStateInstance = LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance<LLState_Lobby_GachaResult>();
			if (additionStateInstance != null)
			{
				additionStateInstance.RemoveLocation();
			}
			APEvent_Lobby_Gasha.Event_Select_Update();
		}
		if (t == typeof(LLState_Lobby_Coop))
		{
			Debug.Log("========================================== LLState_Lobby_Coop");
			if (APEvent_Lobby_Coop.listMainObject != null && APEvent_Lobby_Coop.listMainObject.ContainsKey(APEvent_Lobby_Coop.objectMainType.Main) && APEvent_Lobby_Coop.listMainObject[APEvent_Lobby_Coop.objectMainType.Main] != null)
			{
				APEvent_Lobby_Coop.listMainObject[APEvent_Lobby_Coop.objectMainType.Main].SetActive(true);
			}
		}
	}

	protected void Event_Select_Back()
	{
		Debug.Log(this);
		changeState(backState());
	}

	protected void Event_Select_BackToHome()
	{
		Debug.Log(this);
		changeState(backStateToHome());
	}

	public static IEnumerator ReLoadGachaList()
	{
		bool isReloadGachaSetting = false;
		// A new settings component is added when none exists or when the old one is flagged
		// isReload. Otherwise the flag is set at once.
		LoadJsons_Gachasetting oldGachaSetting = LocationEntityBase<Lobby>.getInstance().gameObject.GetComponent<LoadJsons_Gachasetting>();
		if (oldGachaSetting != null)
		{
			if (oldGachaSetting.isReload)
			{
				UnityEngine.Object.Destroy(oldGachaSetting);
				isReloadGachaSetting = true;
			}
		}
		else
		{
			isReloadGachaSetting = true;
		}
		if (isReloadGachaSetting)
		{
			LoadJsons_Gachasetting newGachaSetting = LocationEntityBase<Lobby>.getInstance().gameObject.AddComponent<LoadJsons_Gachasetting>();
			// Yields each frame while the loop keeps going on the check that the new component has
			// not finished loading.
			TryLoop loop = new TryLoop().setMethod(() => !newGachaSetting.isLoaded());
			while (loop.Next())
			{
				yield return true;
			}
			// This re-entry starts a second run, which finds the component present and not flagged
			// for reload and sets isReloadFinish at once, so the switch goes through and clears it;
			// this run then ends without setting it again.
			changeState(typeof(LLState_Lobby_Gasha));
			yield break;
		}
		isReloadFinish = true;
	}

	public static void ChangePurchase()
	{
		LocationEntityBase<BackGroundFrame>.RemoveLocation(LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance(typeof(LLState_Purchase)));
		changeState(typeof(LLState_Purchase));
		APEvent_Lobby_Home.callInformationWindow(typeof(LLState_Lobby_Shop));
	}

	public static void SetOpenUrlWebView(string url)
	{
		if (!string.IsNullOrEmpty(url))
		{
			SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
			// A web view is queued only when none is open. A second URL while one is shown plays
			// the sound but opens nothing.
			if (LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance(typeof(LLState_OpenWebView)) == null)
			{
				BackGroundFrame.additive_state = new LLState_OpenWebView(url);
			}
		}
	}

	private static Type _toChangeStateType;

	private static IEnumerator currentToChangeState;
	private static string currentToChangeStateHundle;
	public static IEnumerator _toChangeState()
	{
		// The handle is stored so that changeState can end this loading state if it stops the
		// coroutine.
		string hundlestring = "Lobby.changeState." + _toChangeStateType.ToString();
		currentToChangeStateHundle = hundlestring;
		LoadBase.isLoading(true, hundlestring);
		// The first five passes are skipped, and the progress check runs first on the sixth. After
		// that, attime counts down only on frames where all progress is finished. Once it reaches
		// zero, endwait goes from 14 to -1, so the loop breaks on the sixteenth such frame.
		int startwait = 5;
		int endwait = 15;
		float attime = LobbyMainPanelController.tween_movetime[0];
		while (true)
		{
			if (--startwait < 0 && LLState_Lobby.isProgressFinishAll())
			{
				attime -= Time.deltaTime;
				if (attime <= 0f && --endwait < 0)
				{
					break;
				}
			}
			yield return true;
		}
		Debug.Log("call changeSubState {0}", _toChangeStateType);
		// Re-enters changeState with the stored target after the parent switch has had time to
		// load.
		changeState(_toChangeStateType);
		LoadBase.isLoading(false, hundlestring);
		yield break;
	}

	/// <summary>
	/// Type name of the most recently requested target, set before each switch begins.
	/// </summary>
	public static string now_state = null;
}
