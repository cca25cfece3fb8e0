/*
 * Decides whether a story sequence should play and records which sequences have been shown. The
 * constructor resolves an event id from a login-type marker, a quest telegram or any value's
 * string form, where 0 means skip, and for unseen tutorial events it also updates tutorial
 * progress. Execute either ends at once through callStateEnd or loads the VSequence location,
 * wiring its missing-config event to the same exit. Close runs the end callbacks and stores the id
 * in the persisted log that isFirsttimeSequence reads.
 */
using UnityEngine;
using System;
using System.Linq;

public class VSequenceLogSaveJsonData : SaveJsonData
{
	public VSequenceLogSaveJsonData() { }
}

public class VSequenceLog
{
	public VSequenceLog() { }

	public int id {
		get; set;
	}

	public bool show {
		get; set;
	}
}

public class LLState_VSequence : LLState_Base<VSequence>
{
	/// <summary>
	/// Target that callStateEnd sends the frame to; when it is null, the sequence state is removed
	/// instead.
	/// </summary>
	protected ILocationLoaderOnState toState = null;
	private Action endofsequence = ()=>{
		Debug.Log("call VSequene.endofsequence");
	};

	public int[] tutorialIds {
		get {
			return LoadJsons_MstTutorial.tutorialIds;
		}
	}

	public LLState_VSequence( System.Object args, System.Action tocallback = null, ILocationLoaderOnState to=null ) 
	{
		toState = to;
		// Compares against the Type object itself, so callers pass typeof(LLState_LoginCheck), not
		// an instance.
		if( args == typeof( LLState_LoginCheck ) ) {
			eventid = isFirsttimeSequence( tutorialIds[0] ) 
				? tutorialIds[0] : 0;
		} else if( args is QuestCheckTelegram) {
			var telegram = (QuestCheckTelegram)args;
			// parseEventIdFromQuest returns a string, and int.Parse throws when that string is
			// null or not numeric.
			eventid = int.Parse( VSequence.parseEventIdFromQuest( telegram ) );
			Debug.Log("<b><color=#ff6666ff>>===================== call VSequence id: {0} =====================</color></b>", eventid);
			// An already-shown event is reset to 0, so isEvent is false. A new tutorial event
			// updates progress, and the last id in tutorialIds also finishes the tutorial and
			// overrides toState with LLState_LoginCheck.
			if (isFirsttimeSequence(eventid)) {
				if (System.Linq.Enumerable.Contains(tutorialIds, eventid)) {
					Account.UpdateTutorial(eventid);
					if (System.Linq.Enumerable.Last(tutorialIds) == eventid) {
						Account.FinishTutorial();
						toState = new LLState_LoginCheck();
					}
				}
			}
			else {
				eventid = 0;
			}
		} else {
			// Any other argument is parsed from its ToString; for example, a boxed 12 or the
			// string "12" gives event 12.
			eventid = int.Parse( args.ToString() );
		}

		Debug.Log("VSequence.Awake ...{0}", eventid);

		// A null tocallback adds an empty action, so endofsequence can always be invoked.
		endofsequence += tocallback ?? ( ()=>{} );
	}

	private int eventid{
		get; set;
	}
	
	public bool isEvent { get { return eventid != 0; } }


	/// <summary>
	/// 遷移先指示がある場合それを返す
	/// </summary>
	/// <returns>The to state.</returns>
	public static ILocationLoaderOnState getToState(){
		// Returns the toState of the LLState_VSequence registered on the background frame, or null
		// when none is registered.
		return LocationEntityBase<BackGroundFrame>.getInstance().getStateInstance<LLState_VSequence>()!=null ? 
			        LocationEntityBase<BackGroundFrame>.getInstance().getStateInstance<LLState_VSequence>().toState : null;
	}



	/// <summary>
	/// 共通の終了処理 第三引数が設定されていればそっちに飛ぶ、
	/// </summary>
	/// <returns>The state end.</returns>
	public static void callStateEnd(){
		if ( getToState()!=null) 
		{
			Debug.Log("callStateEnd. endofsequence");
			BackGroundFrame.next_state = getToState();
		}
		else {
			// With no target, the sequence registered as an addition state is removed; if that is
			// missing too, only an error is logged.
			var seq = LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance<LLState_VSequence>();
			if (seq != null) { 
				Debug.Log("callStateEnd. RemoveLocation");
				LocationEntityBase<BackGroundFrame>.RemoveLocation(seq);
			}
			else {
				Debug.LogError("state 指定遷移的地點不正確");
			}
		}
	}

	public static bool isFirsttimeSequence( int eventId){
		var logData = SaveGameList<VSequenceLog, VSequenceLogSaveJsonData>.read();
		// An entry counts only when its show flag is true, so an id with no such entry is treated
		// as first-time.
		if (logData.list.Where(c=> c.id == eventId && c.show).Count()==0) {
			return true;
		}
		return false;
	}

	
	public static void saveSequenceLog( int eventId){
		var logData = SaveGameList<VSequenceLog, VSequenceLogSaveJsonData>.read();
		// Uses the same test as isFirsttimeSequence, so no duplicate is added and the store is
		// written only for new ids; Close calls this even when eventid is 0.
		if (logData.list.Where(c=> c.id == eventId && c.show).Count()==0 ) {
			logData.list.Add(new VSequenceLog(){ id= eventId, show= true});
			SaveGameList<VSequenceLog, VSequenceLogSaveJsonData>.store(logData);
		}
	}



	public override void Close ()
	{
		SystemBase<AudioManager2>.Instance.StopAll();
		// endofsequence, which includes the constructor's tocallback, runs before the log is saved
		// and before the UI location is cleared.
		endofsequence();
		saveSequenceLog(eventid);

		// 重なるだけなら自分で消す必要ない
		LocationEntityBase<VSequence_UI>.ClearLocation();

		base.Close ();
	}
	
	public override void Execute ()
	{
		OutSideFrameControll.FrameEnable=true;	
		// Event 0 ends the state at once without loading the sequence or extending callback.
		if (eventid == 0) {
			Debug.Log("call LLState_VSequence.callStateEnd @eventid:{0}",eventid);
			// MstGameEvent Id取れないならスキップ。
			callStateEnd();	
			return;
		}

		callback += () =>
		{
			SystemBase<AudioManager2>.Instance.StopAll();

			// A missing configuration runs the end callbacks and the common exit path, in that
			// order.
			LocationEntityBase<VSequence>.getInstance().OnMissingConfig += endofsequence;
			LocationEntityBase<VSequence>.getInstance().OnMissingConfig += callStateEnd;
			LocationEntityBase<VSequence>.getInstance().eventid = eventid;
			var key = LocationEntityBase<VSequence>.getInstance().GetType().ToString();
			Messages.setTable(key, new Message_jaAdv(LocationEntityBase<VSequence>.getInstance() ) );
			LocationEntityBase<VSequence_UI>.LoadLocation(null);
		};
		// callback, now carrying the setup lambda, is handed to LoadLocation for the VSequence
		// location.
		LocationEntityBase<VSequence>.LoadLocation<LoadXmls_VSequencesetting>( callback );
	}

	public override void OnBackButton()
	{
		APEvent_VSequence_UI.StaticEvent_The_Touch_LogView();
	}
}
