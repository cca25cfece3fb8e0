/*
 * Drives the lobby screen: it lists the lobby's sub-states, switches which one is active, and on
 * Execute chains a loading sequence. Execute adds a closure to the inherited callback; that
 * closure raises a loading hold and installs callback2 as the Lobby entity's OnLoaded handler.
 * callback2 queues a check on isProgressFinishAll and the stream loader, and once it passes,
 * callback3 opens the home screen, releases the hold and picks a follow-up path: tutorial, login
 * notice, raid change or quest return. ImmidiateChangeState runs such follow-ups only after the
 * home location and stream loads finish, under its own loading handle, which Close also releases.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using Net;

#pragma warning disable 1591

public class LLState_Lobby : LLState_Base<Lobby> {
	/// <summary>
	/// Only these two are handed to BackGroundFrame.additive_state_list in callback2; normal_states
	/// are reached only through changeLobbyState.
	/// </summary>
	private ILocationLoaderOnState[] awake_states = new ILocationLoaderOnState[] {
		new LLState_Lobby_Home (true),
		new LLState_Lobby_QuestMode (false),
	};

	private ILocationLoaderOnState[] normal_states = new ILocationLoaderOnState[] {
		new LLState_Lobby_Dungeon (true),
		new LLState_Lobby_Friend (true),
		new LLState_Lobby_Gasha (true),
		new LLState_Lobby_Monster (true),
		new LLState_Lobby_Shop (true),
		new LLState_Lobby_Other (true),
		new LLState_Lobby_Coop (true),
		new LLState_Lobby_RaidBattle(true),
	};

	/// <summary>
	/// Builds a new array on each read, awake states first, but the state instances themselves are
	/// the same objects every time.
	/// </summary>
	ILocationLoaderOnState[] states {
		get { 
			return awake_states.Concat (normal_states).ToArray ();
		
		}
	}

	public static float callbak_waittime = 1.5f;

	/// <summary>
	/// Method name that callback3 sends via SendMessage to the APEvent_Lobby under the current
	/// location, so the receiving method must keep this exact name.
	/// </summary>
	public string default_state_call_method = "Event_Select_Home_Frist";

	#region implemented abstract members of LLState_Base
	
	public override ILocationLoaderOnState[] subStateArray ()
	{
		return this.states;
	}

	public override void changeSubState (Type t)
	{
		this.changeLobbyState (t);
	}
	#endregion

	/// <summary>
	/// A sub-state with no placed instance in BackGroundFrame is touched only if it is the target,
	/// which is registered and activated. A placed one is activated if it is the target and
	/// deactivated otherwise. If t matches nothing, all placed states are deactivated and
	/// currentChildState keeps its old value.
	/// </summary>
	public void changeLobbyState(Type t){
		foreach (var s in this.states) {
			if (BackGroundFrame.getInstance().getAdditionStateInstance (s.GetType ()) == null) {
				//位置情報がない場合
				if(s.GetType() == t){
					// Registers the target with BackGroundFrame through the static additive_state
					// setter before activating it.
					BackGroundFrame.additive_state = s;
					ParameterUserProfile.SetVisibilty (true);
					LobbyFooterController.SetVisibilty (true);
					currentChildState = t;
					
					s.callActive();
				}
			} else {
				if(s.GetType() == t){
					//位置情報がある場合
					ParameterUserProfile.SetVisibilty (true);
					LobbyFooterController.SetVisibilty (true);
					currentChildState = t;
					s.callActive();
				}else{
					s.callNonActive();
				}
			}
		}
	}

	/// <summary>
	/// True only when the Lobby entity's progress is finished, the current BackGroundFrame state is
	/// an LLState_Lobby, and every additive state with an active location object has a finished
	/// location_hundler. An empty active set gives false, so the poll in callback2 keeps waiting
	/// until at least one sub-state is shown.
	/// </summary>
	public static bool isProgressFinishAll(){
		if (LocationEntityBase<Lobby>.getInstance ().isProgressFinish == false) {
						return false;
				}
		var finished = new List<ILocationLoaderOnState> ();
		var lobby = LocationEntityBase<BackGroundFrame>.getInstance ().state as LLState_Lobby;
		if (lobby != null) {
			if (LocationEntityBase<BackGroundFrame>.getInstance ().additive_state_collect == null) {
				return false;
			}
			var state = LocationEntityBase<BackGroundFrame>.getInstance()
				.additive_state_collect.Where (_ => {
				// Null entries and states whose instance or location object is missing count as
				// inactive and are left out.
				if(_ == null){
					return false;
				}
				var r = LocationEntityBase<BackGroundFrame>.getInstance ()
					.getAdditionStateInstance (_.GetType ());
				return r != null && r.location_instance != null ? r.location_instance.activeSelf : false;
			});
			
			var active = state.ToList ();
			foreach (var s in active) {
				// An active state whose location_hundler is null is never counted as finished,
				// which holds the result at false.
				if (s.location_hundler != null && s.location_hundler.isProgressFinish) {
					finished.Add (s);
				}
			}
			
			return active.Count > 0 && finished.Count >= active.Count;
		}
		
		return false;
		
	}

	/// <summary>
	/// Releases both loading handles this class raises: the "LLState_Lobby" key from ReqLoading and
	/// the key used by ImmidiateChangeState.
	/// </summary>
	public override void Close ()
	{
		base.Close ();
		LocationEntityBase<TutorialBattleUI>.ClearLocation ();
		LoadBase.isLoading (false, "LLState_Lobby");
		LoadBase.isLoading (false, loadingHandle);
	}

	/// <summary>
	/// Does nothing unless an LLState_Lobby is the registered state. Otherwise it releases and then
	/// re-raises the "LLState_Lobby" loading flag, which Close later releases.
	/// </summary>
	public static void ReqLoading(){
		if (LocationEntityBase<BackGroundFrame>.getInstance ().getStateInstance <LLState_Lobby> () == null) {
			return;
		}

		LoadBase.isLoading (false, "LLState_Lobby");
		LoadBase.isLoading (true, "LLState_Lobby");
	}

	public override void Execute ()
	{

		OutSideFrameControll.FrameEnable = true;

		if( SystemBase<LoaderSymbolController>.Instance != null)
			SystemBase<LoaderSymbolController>.Instance.UIType = LoaderSymbolController.eType.LONG;

		// The closure is added to the inherited callback before base.Execute runs. The frame and
		// loader-symbol settings above apply at once.
		callback += () => {
			// A new object as the loading key keeps this hold separate from others. It is released
			// in callback3, or right away if there is no Lobby entity.
			var hundle_lobby_execute = new object();
			
			LoadBase.isLoading (true, hundle_lobby_execute);
			
			Action callback3 = () => {
				Debug.Log("Execute.callback3   ... mask open");
				var s = LocationEntityBase<BackGroundFrame>.getInstance().state;
				APEvent_Lobby ap = s.location_instance.GetComponentInChildren<APEvent_Lobby>();
				
				if (ap != null) {
					ap.SendMessage(default_state_call_method);
				}

				if(LocationEntityBase<Lobby>.getInstance()!=null)
					LocationEntityBase<Lobby>.getInstance().CallLogSend();

				if(HomeCharacterController.getInstance()!=null){
					HomeCharacterController.getInstance().InitViewReflesh();
				}

				LoadBase.isLoading(false, hundle_lobby_execute);

				// Restores the NORMAL loader symbol. The branches below call it directly or hand
				// it to LLState_LoginNotice or a coroutine callback.
				Action doLoadAfter = () => {
					if( SystemBase<LoaderSymbolController>.Instance != null)
						SystemBase<LoaderSymbolController>.Instance.UIType = LoaderSymbolController.eType.NORMAL;
				};

				if(Account.IsConvert == false)
				{
					Account.ConvertTutorial();
				}
				
				// Tutorial steps BREAK and FRIEND attach LobbyTutorialSystem to the Lobby object
				// instead of taking any of the login-notice, raid or quest paths.
				if(Account.getTutorial.Step == (int)LobbyTutorialSystem.step.BREAK || Account.getTutorial.Step == (int)LobbyTutorialSystem.step.FRIEND)
				{
					LocationEntityBase<TutorialBattleUI>.LoadLocation(() => {});
					
					LocationEntityBase<Lobby>.getInstance ().gameObject.AddComponent<LobbyTutorialSystem>();
					
					FiveRocksManager.SendBaseUserData();

					doLoadAfter.Invoke();
				}
				else
				{
					Debug.Log("callback3 BackGroundFrame.getInstance().laststate? {0}",LocationEntityBase<BackGroundFrame>.getInstance().laststate);

					// After login check or login bonus, the login notice is added only if it is
					// not already present and review_bool is false, and it receives doLoadAfter to
					// run later. A pending raid immediate change is cleared on this path.
					if( LocationEntityBase<BackGroundFrame>.getInstance().laststate.GetType() == typeof(LLState_LoginCheck) ||
						LocationEntityBase<BackGroundFrame>.getInstance().laststate.GetType() == typeof(LLState_LoginBonus))
					{
						var notice = LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance<LLState_LoginNotice>();
						if( notice == null && MstDefinesGetter.GetCommon().review_bool == false )
						{
							BackGroundFrame.additive_state = (new LLState_LoginNotice (doLoadAfter));
							
							FiveRocksManager.SendBaseUserData();
						}else{
							doLoadAfter.Invoke();
						}
						LLState_Lobby_RaidBattle.ClearImmediateChange();
					}
					else if( LLState_Lobby_RaidBattle.IsImmediateChange == true )
					{
						Action _doLoadAfter = () =>
						{
							LLState_Lobby_RaidBattle.ImmediateChange();
							doLoadAfter.Invoke();
						};

						// The raid change is deferred until ImmidiateChangeState sees stream loads
						// done and Lobby_Home finished.
						LocationEntityBase<Lobby>.getInstance ().StartCoroutine (ImmidiateChangeState (_doLoadAfter));
					}
					else if( APEvent_Lobby_QuestMode.PrevMode != APEvent_Lobby_QuestMode.eQuestMode.NONE )
					{
						// Reopens the page for the previous quest mode. STORY and EVENT set the
						// dungeon type and go to LLState_Lobby_Dungeon, while COOP goes to
						// LLState_Lobby_Coop. Any other mode leaves transition_target null, so the
						// early return skips both the change and doLoadAfter.
						Action _doLoadAfter = () =>
						{
							string transition_target = null;
							switch (APEvent_Lobby_QuestMode.PrevMode)
							{
							case APEvent_Lobby_QuestMode.eQuestMode.STORY: APEvent_Lobby_Dungeon.current_type = APEvent_Lobby_Dungeon.eSingleType.STORY; transition_target = "LLState_Lobby_Dungeon"; break;

							case APEvent_Lobby_QuestMode.eQuestMode.COOP:  transition_target = "LLState_Lobby_Coop"; break;

							case APEvent_Lobby_QuestMode.eQuestMode.EVENT: APEvent_Lobby_Dungeon.current_type = APEvent_Lobby_Dungeon.eSingleType.EVENT; transition_target = "LLState_Lobby_Dungeon"; break;
							}
							if (string.IsNullOrEmpty(transition_target)) return;
							APEvent_Lobby_Home.callInformationWindow(System.Type.GetType(transition_target));
							APEvent_Lobby_ChildBase.changeState (System.Type.GetType (transition_target));
							

							doLoadAfter.Invoke();
						};

						LocationEntityBase<Lobby>.getInstance ().StartCoroutine (ImmidiateChangeState (_doLoadAfter));
					}
					else
					{
						Debug.LogWarning("...skip LoginNotice");
						doLoadAfter.Invoke();
					}
				}
			};
			
			Action callback2 = () => {
				// Combines this instance's hash code with a suffix, so the queue entry is tied to
				// this state object.
				var tag = this.GetHashCode () + ".callback2";
				
				// The condition attached to the queue entry with callback3. It needs both the
				// lobby progress check and an idle stream loader.
				Func<bool> func = () => {
					bool progressFinished = isProgressFinishAll ();
					bool streamIdle = !LoadStreamAccessManager.isLoading();
					bool loadEnd = progressFinished && streamIdle;
					if(loadEnd)
					{
						Debug.Log("***************** LLState_Lobby load end ****************");
					}
					return loadEnd;
				};
				
				BackGroundFrame.additive_state_list = this.awake_states.ToList ();
				Debug.Log("BackGroundFrame.getInstance().laststate? {0}",LocationEntityBase<BackGroundFrame>.getInstance().laststate);
				if( LocationEntityBase<BackGroundFrame>.getInstance().laststate.GetType() !=  typeof(LLState_LoginCheck))
				{
					OwnerProfileManager.Reload();
					MonsterManager.Reload();
				}
				else
				{
					Debug.Log("...skip .Reload at  MonsterManager & OwnerProfileManage");
				}
			
				QueboxCollection.createQueboxAndAddQue (tag, func, callback3);
			};


			// Without a Lobby entity, callback2 is never installed, so the hold taken above is
			// released here instead.
			if( LocationEntityBase<Lobby>.getInstance () != null)
				LocationEntityBase<Lobby>.getInstance ().OnLoaded = callback2;
			else
				LoadBase.isLoading (false, hundle_lobby_execute);
		};

		base.Execute ();
	}

	#region implemented abstract members of LLStateObject

	private static Type lobby_default_state{
		get {
			return typeof(LLState_Lobby_Home);
		}
	}

	#endregion

	/// <summary>
	/// Additive state types that OnBackButton skips. Home, Gasha and Coop are not listed, so they
	/// still receive back presses when active.
	/// </summary>
	static List<Type> backbutton_safe_state;
	static LLState_Lobby(){
		backbutton_safe_state = new List<Type>(){
			typeof(LLState_LoadingOfNetwork),
			typeof(LLState_Lobby_QuestMode),
			typeof(LLState_Lobby_Dungeon),
			typeof(LLState_Lobby_Friend),
			typeof(LLState_Lobby_Monster),
			typeof(LLState_Lobby_Shop),
			typeof(LLState_Lobby_Other),
			typeof(LLState_Lobby_RaidBattle),
		};
	}

	/// <summary>
	/// Ignored before the EVOLUTION tutorial step. The additive collection is copied and each
	/// state's active flag is captured first, so a handler that changes states during the loop does
	/// not change which states are visited. Only states not in backbutton_safe_state and active at
	/// capture time get OnBackButton.
	/// </summary>
	public override void OnBackButton ()
	{

		if( Account.getTutorial.Step < (int)LobbyTutorialSystem.step.EVOLUTION ){
			return;
		}
		
		var result = new List<Type>();
		
		var additive_states = new List<ILocationLoaderOnState>();
		additive_states.AddRange(LocationEntityBase<BackGroundFrame>.getInstance().additive_state_collect.ToArray());
		
		var actives = new List<bool>();
		
		foreach (var state in additive_states) {
			actives.Add(state.isActive());
		}
		
		for (int i=0; i<additive_states.Count; i++) {
			
			var state = additive_states[i];
			if( backbutton_safe_state.Contains( state.GetType() ) ){
				continue;
			}
			
			Debug.Log("lobby.OnBackButton @ {0}",state);
			result.Add (state.GetType ());
			if(actives[i]){
				Debug.Log("lobby.OnBackButton Active @ {0}",state);
				state.OnBackButton ();
			}
		}
	}

	/// <summary>
	/// Loading key shared by ImmidiateChangeState and Close.
	/// </summary>
	string loadingHandle = "ImmidiateChangeState";


	/// <summary>
	/// Polls every 0.1 s until no stream load runs and Lobby_Home's progress is finished, then
	/// waits another 0.5 s before releasing the hold and running callback. It runs as a coroutine
	/// on the Lobby object, so it stops, and callback never runs, if that object is destroyed or
	/// deactivated first.
	/// </summary>
	IEnumerator ImmidiateChangeState(Action callback)
	{
		Debug.Log("===================================================== ImmidiateChangeState call start");
		LoadBase.isLoading(true, loadingHandle);
		
		while(LoadStreamAccessManager.isLoading() || !LocationEntityBase<Lobby_Home>.getInstance().isProgressFinish )
		{
			yield return new WaitForSeconds(0.1f);
		}
		
		yield return new WaitForSeconds(0.5f);
		LoadBase.isLoading(false, loadingHandle);
		Debug.Log("===================================================== ImmidiateChangeState call end");
		
		callback();
	}
}


/// <summary>
/// Sub-state for Lobby_Anime that only passes startup_setactive on to LLState_Lobby_Base. It is in
/// neither of LLState_Lobby's state arrays.
/// </summary>
public class LLState_Lobby_Anime : LLState_Lobby_Base<Lobby_Anime> {
	public LLState_Lobby_Anime (bool startup_setactive = false) : base(startup_setactive) {
	}
}
