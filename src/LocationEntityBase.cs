/*
 * Per-type location registry and state switching. LoadLocation builds a GameObject with the T
 * component, registers it and queues two polled steps: the first attaches configured components
 * once pre-actions and config are ready, the second calls OnLoaded once every progress handle is
 * gone. The instance list is static per closed type, so each T keeps its own. State changes always
 * run on BackGroundFrame's instance, and additive states sit beside the main state in
 * additive_state_collect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;


public abstract class LocationEntityBase<T> : ILocationEntity where T : class {

	public ILocationLoaderOnState state;
	public ILocationLoaderOnState laststate;
	public ILanguage Messagetable;
	public List<ILocationLoaderOnState> additive_state_collect = new List<ILocationLoaderOnState>();

	protected LocationEntityBase () {}

	//以下オブジェクトを操る処理
	protected static List<T> instances = new List<T>();
	public static string methodname_LoadLocation = "LoadLocation";
	public PlayebleDebugLog Log{get{return PlayebleDebugLog.getInstance();}}
	private static string getName{get{ return typeof(T).ToString();}}
	public string MessageFilename{get{return Messagetable != null ? Messagetable.filename : null;}}
	public static T LoadLocation (Action create_instance_callback)
	{
		return LoadLocation<LoadXmls_Prefabsetting>(create_instance_callback);
	}
	public static T LoadLocation<Tprefabsetting> (Action create_instance_callback)where Tprefabsetting : ILoadXmlUser{
		GameObject prefab = new GameObject(getName);
		// AddComponent resolves the type by its name, so T must be a component deriving from
		// ILocationEntity; otherwise the cast gives null and the next call throws.
		ILocationEntity containar = (prefab.AddComponent(getName) as ILocationEntity);
		instances.Add(containar as T);
		containar.AutoComponentPreAction();
		// Hash code plus load time keeps each load's queue handle distinct.
		string debug_hundle = containar.GetHashCode().ToString() + Time.time;
		Func<bool> debug = ()=>{
			return true;
		};
		Func<bool> func = ()=>{
			// Short-circuit order: the config check runs only after pre-actions report finished.
			return (debug() && containar.AutoComponentPreActionFinished() && LoaderAttatch.checkConfigReady<T>(containar as T));
		};
		Action func_done = ()=>{
			if(create_instance_callback != null){
				create_instance_callback();
			}
			// Runs after the caller's callback, so the callback sees the entity before its
			// configured components exist.
			LoaderAttatch.CreateAutoComponentObject_AfterLoadConfigure<Tprefabsetting>(prefab, containar);
		};
		QueboxCollection.createQueboxAndAddQue(debug_hundle, func, func_done);

		Func<bool> isDone = ()=>{
			// A destroyed component compares equal to null, so clearing a location mid-load ends
			// this wait without calling OnLoaded.
			return (containar == null || containar.isProgressFinish);
		};
		Action loaded_act = ()=>{
			if(containar != null){
				containar.OnLoaded();
			}
		};

		QueboxCollection.createQueboxAndAddQue("LoadLocation." + containar.GetHashCode(), isDone, loaded_act);
		return containar as T;
	}
	public static T getInstance ()
	{
		// Returns the first registered instance, or null when none is loaded.
		return (instances.Count > 0) ? instances.ElementAt(0) : null;
	}
	public static void ClearLocation ()
	{
		// The GameObject is destroyed first, then the list entry, the message table and the config
		// registered under the type name.
		if(getInstance() != null && (getInstance() as MonoBehaviour).gameObject)
		{
			MonoBehaviour.Destroy((getInstance() as Component).gameObject);
		}
		if(getInstance() != null){instances.Remove(getInstance());}
		Messages.Remove(getName);
		LoaderAttatch.RemoveConfig(getName);
	}
	public TState getStateInstance<TState>()where TState : class{
		return state as TState;
	}
	public TState getAdditionStateInstance<TState>()where TState : class{
		return getAdditionStateInstance(typeof(TState)) as TState;
	}
	public ILocationLoaderOnState getAdditionStateInstance(Type t){
		// Matches the exact runtime type only, not subclasses, and the first match wins.
		if(additive_state_collect.Count > 0 && additive_state_collect.Where(c=>c.GetType() == t).Count() > 0){
			return additive_state_collect.First(c=>c.GetType() == t);
		}
		return null;
	}

	protected static void ChangeLocation(string statename){
		// Builds the state by class name through reflection, then hands it to the background
		// entity.
		LocationEntityBase<BackGroundFrame>.ChangeLocation(MyRefretion.createInstance<ILocationLoaderOnState>(statename, null));
	}
	protected static void ChangeLocation(ILocationLoaderOnState s){
		BackGroundFrame.isChangeLocation = true;
		BackGroundFrame backGround = LocationEntityBase<BackGroundFrame>.getInstance();
		// The coroutine is started by name so that this StopCoroutine call can cancel a change
		// still in progress before the next one starts.
		backGround.StopCoroutine("_ChangeLocationCoroutinePlay");
		backGround.StartCoroutine("_ChangeLocationCoroutinePlay", s);
	}
	protected static void AdditiveLocation(ILocationLoaderOnState s){
		BackGroundFrame backGround = LocationEntityBase<BackGroundFrame>.getInstance();
		backGround._AdditiveLocationAdd(s);
	}
	protected static void AdditiveLocationSingle(ILocationLoaderOnState s){
		BackGroundFrame backGround = LocationEntityBase<BackGroundFrame>.getInstance();
		backGround._AdditiveLocationClear();//加えるが個数を一個に制限する
		backGround._AdditiveLocationAdd(s);
	}
	public static void RemoveLocation(ILocationLoaderOnState s){
		BackGroundFrame backGround = LocationEntityBase<BackGroundFrame>.getInstance();
		if(backGround == null){return;}
		backGround._AdditiveLocationRemove(s);
	}
	private IEnumerator _ChangeLocationCoroutinePlay(ILocationLoaderOnState s){
		Debug.Log("<b><color=#00ffffff>> next_state　...{0}</color></b>", s);
		string loading_hundle = s.ToString() + "_ChangeLocationCoroutinePlay." + GetHashCode().ToString();
		// Loading stays set under this handle until the last step releases it.
		LoadBase.ResetAndSetLoading(loading_hundle);

		ACIFader screen = BackGroundFrame.getScreenFader(BackGroundFrame.ScreenFilter.ScreenBlack);
		if(screen != null){screen.toActionOfReset();}
		// isChangeLocation stays true through this fade wait.
		yield return new WaitForSeconds(LoaderSetting.screenfilter_time);

		BackGroundFrame.isChangeLocation = false;
		if(state != null){state.Close();}
		_AdditiveLocationClear();
		// Each yield of true waits one frame between the teardown and setup steps.
		yield return true;

		AssetBundleDLFromXML.UnloadAll();
		yield return true;

		laststate = state;
		state = s;
		state.Execute();
		yield return true;
//開く時の画面遷移
		yield return true;
		LoadBase.isLoading(false, loading_hundle);
	}

	void _AdditiveLocationClear(){
		// All is used only to visit every entry; the lambda returns true so none is skipped.
		if(additive_state_collect.Count > 0){additive_state_collect.All(c=>{c.Close(); return true;});additive_state_collect.Clear();}
	}
	void _AdditiveLocationRemove(ILocationLoaderOnState s){
		if(additive_state_collect.Contains(s)){
			s.Close();
			additive_state_collect.Remove(s);
		}
	}
	void _AdditiveLocationAdd(ILocationLoaderOnState s){
		Debug.Log("<b><color=#ff00ffff>>>  additive_state　add...{0}</color></b>", s);
		// Removing first closes an instance that is already present, so re-adding restarts it and
		// never duplicates it.
		_AdditiveLocationRemove(s);
		s.Execute();
		additive_state_collect.Add(s);
	}

	public override void repositionNow ()
	{
		// A coroutine cannot start on an inactive object, so inactive locations skip
		// repositioning.
		if(gameObject != null && gameObject.activeSelf){
			StopCoroutine("_reposition");
			StartCoroutine("_reposition");
		}
	}
	IEnumerator _reposition(){
		yield return true;
		LPDNGUI.refreshUIPanelStatic(this.gameObject, delegate {
			// The location may be destroyed before the panel refresh calls back.
			if(gameObject == null){ return; }

			UIGrid[] list = GetComponentsInChildren<UIGrid>();
			if(list.Length > 0){
				foreach (var grid in list) {
					grid.repositionNow = true;
					grid.enabled = true;
				}
			}
		});

		yield break;
	}
}
