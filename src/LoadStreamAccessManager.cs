/*
 * Runs queued ILoadStreamUser components one at a time. AddInstance appends to a list kept on a
 * LoadStreamHundles component of the BackGroundFrame object, and the first addition to an empty
 * list starts ApiSingleAccessCoroutine on a fresh manager component. Every 0.01 seconds the
 * coroutine checks only the head entry: it calls Load if that entry has not started and removes it
 * once isLoaded is true, then destroys itself when the list is empty. LoadStreamPolling separately
 * schedules a component to be replaced by a new instance of its type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Linq;
using System;

using Space_VALNOTRA;
using Space_Loader;


public class LoadStreamAccessManager : MonoBehaviour
{

	private static LoadStreamHundles managerStatic;
	
	private static string loading = "LoadStreamAccessManager";

	// デバッグ用 ロガー
	public static bool develop = false;
	public string AccessMonitor;
	public string AccessLog;
	public string error = null;

	private static GameObject managerPlace
	{
		get {
			return LocationEntityBase<BackGroundFrame>.getInstance().gameObject;
		}
	}

	private static List<ILoadStreamUser> hundle
	{
		get
		{
			// The list component is created on first use and again after Clear drops it.
			if(managerStatic == null){
				managerStatic = managerPlace.AddComponent<LoadStreamHundles>();
			}
			return managerStatic.hundle;
		}
	}

	public static bool isLoading()
	{
		return hundle.Count > 0;
	}


	public static void Clear()
	{
		if(managerPlace != null)
		{
			Debug.Log("call ..LoadStreamAccessManager.hundle.Clear");
			var self = managerPlace.GetComponent<LoadStreamAccessManager> ();
			if(self != null) {
				Destroy(self);
			}
			// managerStatic is set to null so the next access to hundle adds a new, empty list
			// component.
			Destroy(managerStatic);
			managerStatic = null;
		}
	}
	
	public static void AddInstance(ILoadStreamUser h)
	{
		LoadBase.isLoading(true, loading);

		lock (hundle) {

			if(h.isFastLoad())
			{
				// Reverse, add, reverse puts a fast load at the front: [A, B] becomes [B, A], then
				// [B, A, F], then [F, A, B].
				hundle.Reverse();
				hundle.Add(h);
				hundle.Reverse();	
			}else
			{
				hundle.Add(h);
			}

			// Only the first entry into an empty list starts a manager, and any existing manager
			// component is destroyed before the new one starts the coroutine.
			if (hundle.Count == 1) {
			
				var self = managerPlace.GetComponent<LoadStreamAccessManager>();
				if(self != null){
					Destroy(self);
				}
	
				self = managerPlace.AddComponent<LoadStreamAccessManager> ();
				self.StartCoroutine(self.ApiSingleAccessCoroutine ());
			}
		}
	}
		
	private IEnumerator ApiSingleAccessCoroutine ()
	{
		TryLoop loop = new TryLoop().setMethod(() => hundle.Count > 0);
		float interval = 0.01f;
		while (loop.Next()) {

			if(develop) {
				AccessMonitor = string.Format("access ...loop: {0}, hundle.count: {1}", loop.count,  hundle.Count);
			}

			try {
				// この中で Exception 出たらとまっちゃうかもしれないから、Try Catch にしておかなければいけないよー

				/// hundle の配列を走査して nullを消す
				for(int i = 0; hundle.Count > i; i++) {
					if(hundle.ElementAt(i) == null) {
						hundle.RemoveAt(i);
					}
				}

				if (hundle == null || hundle.Count == 0) {
					LoadBase.isLoading(false, loading);
					break;
				}
				
				ILoadStreamUser h = hundle.First ();
				if (h != null) {
					if(develop) {
						AccessLog = string.Format("...check at {0}, h.isStarted()?{1}, h.isLoaded()?{2}", h.GetType(), h.isStarted(), h.isLoaded());
					}
					if(develop) {
						error = (string)(h.error);
					}

					if (!h.isStarted ()) {
						if(develop) {
							AccessLog = string.Format("Load at {0}", h.GetType());
						}
						// The head is started once and later passes only wait for isLoaded, so
						// entries behind it do not start until it is removed.
						h.Load ();
					} else if (h.isLoaded ()) {
						
						if(develop) {
							AccessLog = string.Format("Remove at {0}", h.GetType());
						}
						hundle.Remove(h);

						if(hundle.Count == 0) {
							LoadBase.isLoading(false, loading);
						}

					}
				}
			} catch (Exception e) {
				// Exceptions are logged and the loop goes on to its next pass.
				Debug.LogError ("Exception! @ {0}\n hundle.count? {1}", null, e);
			}
			yield return new WaitForSeconds(interval);
		}

		if(develop) {
			AccessLog = string.Format("finish");
		}

		// フレームワーク破棄
		Destroy (this);
	}
}

[Serializable]
public class LoadStreamHundles : MonoBehaviour
{
	[SerializeField]	public List<ILoadStreamUser> hundle = new List<ILoadStreamUser>();
}


public class LoadStreamPolling
{
	private static Action getAction<T> (T user) 
		where T : ILoadStreamUser
	{
		return () => {
			// The cast to UnityEngine.Object uses Unity's null check, so an already destroyed
			// component counts as missing.
			if ((UnityEngine.Object)user != null) {
				UnityEngine.Object.Destroy (user);
				if(user.gameObject != null) {
					// Destroy takes effect at the end of the frame, so gameObject is still
					// reachable here and gets a fresh T component.
					user.gameObject.AddComponent<T>();
					Debug.Log ("success  Polling.gameObject \n... at {0}", user);
				} else {
					Debug.LogWarning("Missing Polling.gameObject \n... at {0}", user);
				}

			} else {
				Debug.LogWarning ("Missing Polling.user \n... at {0}", typeof(T));
			}
		};
	}

	public static void Create<T>(T user, float interval = 0f)
		where T : ILoadStreamUser
	{
		Debug.Log("polling next access... {0}, {1} seconds\nuri :: {2}", typeof(T), interval, LoadUri.getUriName(user.transform));
		QueboxCollection.Que.Add(new QueEntity_Default(getAction<T>(user)), interval, true);
	}
}
