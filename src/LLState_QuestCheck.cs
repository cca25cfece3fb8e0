/*
 * Starts a quest and picks the state that follows it. Each constructor adds a lambda to callback
 * that builds a QuestCheckTelegram. The normal, cooperative and raid constructors then call a
 * helper that adds a loader component filled from that telegram and queues a continuation behind
 * the loader's isLoaded check. The continuation reads the response status and result, stores the
 * result on the telegram and sets BackGroundFrame.next_state, or passes the status to
 * dispErrorExec, which shows a dialog or removes this state. The Quest-based constructor sends no
 * request and always targets the lobby.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class LLState_QuestCheck : LLState_Base<DummyLocation>
{
	/// <summary>
	/// Assigned only when a constructor's callback lambda runs, so it stays null until then; the
	/// call helpers and the response handlers read it and depend on it being set first.
	/// </summary>
	public QuestCheckTelegram telegram;

	// 01 通常のコンストラクタ
	public LLState_QuestCheck( int mapid, int placeid, int questid, QuestCooper friend, string quest_name, int select_deck
								, System.Action errorFunc)
	{
		Debug.Log("call stage of   {0}-{1}", mapid, placeid );
		
		// Read once at construction and captured by the lambda, so the telegram receives the value
		// read here, not one read when callback runs.
		var profile = ParameterUserProfile.OwnerProfile;

		// Nothing is sent during construction; building the telegram and starting the request are
		// deferred into callback.
		callback +=()=> {
			telegram = new QuestCheckTelegram(){ 
				mapid=mapid, partid=placeid, questid=questid, friend=friend
				, questName=quest_name, profile=profile, selectDeck = select_deck };

			this.callQuestStart(
				() => {
					// ここから通信中の扱い
					
					int api_state = ILoadJsonUserNlib<JsonData_QuestStart, QuestStartResult>.GetInstance().response_container!=null ? 
						ILoadJsonUserNlib<JsonData_QuestStart, QuestStartResult>.GetInstance().response_container.data_status : 0 ;					QuestStartResult retObj = LoadJsons_QuestStart.getQuestStartResult(); // 生で取る
					// The status falls back to 0 when no response container exists. Success needs
					// a non-null result and status 0; any nonzero status, or a null result, goes
					// to dispErrorExec with the raw status.
					if ( retObj != null && api_state == 0 ) {
						LocalPush.CancelLocalNotification();
						
						
						// 正常に取得できた場合、queにセーブしておく
						this.telegram.QuestStartResultData = retObj;
						
						// LLState_VSequence appends this to its endofsequence action, which runs
						// in its Close and when the sequence reports a missing config; here it
						// only logs.
						Action sequenceExpireCallback = ()=>{
							Debug.Log("Quest jump from VSequence.");
						};

						// The quest state is built first so the sequence state can use it as its
						// toState. If the telegram resolves to the last tutorial event, the
						// sequence constructor replaces that target with LLState_LoginCheck.
						LLState_Quest nextState = new LLState_Quest( this.telegram, false );
						var vSeqObj = new LLState_VSequence( telegram, sequenceExpireCallback, nextState );
						
						// isEvent is true only when the sequence constructor kept a nonzero event
						// id, meaning an event not yet shown; otherwise the sequence is skipped
						// and the quest state is entered directly.
						if (vSeqObj.isEvent) {
							BackGroundFrame.next_state = vSeqObj;
						}
						else {
							BackGroundFrame.next_state = nextState;
						}
						
						SystemBase<AudioManager2>.Instance.StopBGM(1f);
					}
					else {
						// errorFunc is not run here; dispErrorExec runs it only when the dialog's
						// submit button is pressed, before the state is removed.
						this.dispErrorExec(api_state, errorFunc);
					}
				}
			);

		};
	}

	// 02 協力クエスト専用のコンストラクタ（まじで）
	public LLState_QuestCheck( int mapid, int placeid, int questid, string quest_name, int select_deck, string vsid, bool host, string roomid, Room wsClient, uint MatchingId, string partner_ids
								, System.Action errorFunc )
	{
		Debug.Log( "call stage of   {0}-{1}", mapid, placeid );

		var profile = ParameterUserProfile.OwnerProfile;

		// Same flow as the normal constructor, but the telegram is flagged for matching and
		// carries the room, client, matching id and partner ids that the cooperative request uses.
		this.callback += () =>
		{
			telegram = new QuestCheckTelegram()
			{
				mapid = mapid,
				partid = placeid,
				questid = questid,
				questName = quest_name,
				profile = profile,
				selectDeck = select_deck,
				matchingflg = true,
				vsid = vsid,
				host = host,
				roomid = roomid,
				MatchingId = MatchingId,
				wsClient = wsClient,
				partner_ids = partner_ids
			};

			this.callQuestStartMatching(
				() =>
				{
                    // This runs before the status is checked, so it happens on both the success
                    // path and the error path.
                    LoadBase.isLoading(false, "CoopStartPreLoading");
					// ここから通信中の扱い
					int api_state = ILoadJsonUserNlib<JsonData_CoopQuestStart, QuestStartResult>.GetInstance().response_container != null ?
						ILoadJsonUserNlib<JsonData_CoopQuestStart, QuestStartResult>.GetInstance().response_container.data_status : 0;
					// The status for this path is read from the cooperative loader's response
					// container and falls back to 0 when there is none, as in the normal flow.
					QuestStartResult retObj = LoadJsons_CoopQuestStart.getQuestStartResult(); // 生で取る

					if ( retObj != null && api_state == 0 )
					{
						// No friend is passed to this constructor; telegram.friend is filled from
						// the response's helperList only after a successful request.
						this.telegram.friend = retObj.helperList;

						LocalPush.CancelLocalNotification();

						// 正常に取得できた場合、queにセーブしておく
						this.telegram.QuestStartResultData = retObj;

						Action sequenceExpireCallback = () =>
						{
							Debug.Log( "Quest jump from VSequence." );
						};

						LLState_Quest nextState = new LLState_Quest( this.telegram, false );
						var vSeqObj = new LLState_VSequence( telegram, sequenceExpireCallback, nextState );

						if ( vSeqObj.isEvent )
						{
							BackGroundFrame.next_state = vSeqObj;
						}
						else
						{
							BackGroundFrame.next_state = nextState;
						}

						SystemBase<AudioManager2>.Instance.StopBGM( 1f );
					}
					else
					{
						this.dispErrorExec( api_state, errorFunc );
					}
				}
			);
		};
	}

	// 03 大乱闘用クエストコンストラクタ
	public LLState_QuestCheck( RaidBossInstanceInfo info, int deckId, int loseSoulNum, QuestCooper friend ) 
	{
		var profile = ParameterUserProfile.OwnerProfile;
		// Does nothing, so after a raid failure the submit button only closes the dialog, removes
		// this state, reloads the profile and, for some statuses, returns to the raid top.
		Action dispErr = ()=>{
			return;
		};

		this.callback +=()=> {
			// Map, part and quest ids come from the boss instance info for the telegram, but
			// callRaidQuestStart sends only the partner id, deck, instance id and lose-soul count.
			telegram = new QuestCheckTelegram(){ 
				mapid        = info.mapId, 
				partid       = info.partId, 
				questid      = info.questId, 
				friend       = friend, 
				questName    = info.questName, 
				profile      = profile, 
				selectDeck   = deckId, 
				RaidBattleMode       = true,
				RaidInstanceId       = info.instanceId,
				RaidLoseSoul         = loseSoulNum,
				IsMyRaidBattle       = info.isOwn,
			};

			this.callRaidQuestStart(
				() => {
					// ここから通信中の扱い
					int api_state = ILoadJsonUserNlib<JsonData_RaidQuestStart, QuestStartResult>.GetInstance().response_container!=null ? 
						ILoadJsonUserNlib<JsonData_RaidQuestStart, QuestStartResult>.GetInstance().response_container.data_status : 0 ;					

					QuestStartResult retObj = LoadJsons_RaidQuestStart.getQuestStartResult(); // 生で取る
					// Same success rule as the other flows: a non-null result and status 0 from
					// the raid loader's container.
					if ( retObj != null && api_state == 0 ) {
						LocalPush.CancelLocalNotification();
						
						
						// 正常に取得できた場合、queにセーブしておく
						this.telegram.QuestStartResultData = retObj;
						LLState_Lobby_RaidBattle.IsImmediateChange = true;	// 結果の後は大乱闘のタブへ
						
						Action sequenceExpireCallback = ()=>{
							Debug.Log("Quest jump from VSequence.");
						};

						LLState_Quest nextState = new LLState_Quest( this.telegram, false );
						var vSeqObj = new LLState_VSequence( telegram, sequenceExpireCallback, nextState );
						
						if (vSeqObj.isEvent) {
							BackGroundFrame.next_state = vSeqObj;
						}
						else {
							BackGroundFrame.next_state = nextState;
						}
						
						SystemBase<AudioManager2>.Instance.StopBGM(1f);
					}
					else {
						this.dispErrorExec(api_state, dispErr);
					}
				}
			);

		};		
	}


	// 04 【デバッグ用】ホーム画面にある！クエストにいくをクリックしたときの奴
	public LLState_QuestCheck( Quest quest )
	{
		// No server request is made. The telegram is built from the Quest with onclear set, and
		// the target is the lobby, reached through a sequence first only when its event id is
		// nonzero.
		callback += () =>
		{
			telegram = new QuestCheckTelegram()
			{
				mapid = quest.categ_number,
				partid = quest.stage_number,
				questid = quest.stage_sub_number,
				onclear = true,
				matchingflg = quest.matchingflg,
				vsid = quest.vsid,
				host = quest.host,
				roomid = quest.roomid,
				wsClient = quest.wsClient,
				MatchingId = quest.MatchingId
			};

			Action sequenceExpireCallback = () =>
			{
				Debug.Log( "Quest jump from VSequence." );
			};

			LLState_Lobby nextState = new LLState_Lobby();
			var vSeqObj = new LLState_VSequence( telegram, sequenceExpireCallback, nextState );

			if ( vSeqObj.isEvent )
			{
				BackGroundFrame.next_state = vSeqObj;
			}
			else
			{
				BackGroundFrame.next_state = nextState;
			}
		};
	}

	// 05 QuestStartのことたち
	private void callQuestStart(Action _callback) {
		// A new loader component is added to the location's GameObject on every call, and its
		// fields are set in the same call. Unity runs only Awake and OnEnable inside AddComponent,
		// so these values are visible to the component from Start onward.
		LoadJsons_QuestStart buff = LocationEntityBase<DummyLocation>.getInstance().gameObject.AddComponent<LoadJsons_QuestStart>();
		buff.map_id = telegram.mapid;
		buff.part_id = telegram.partid;
		buff.quest_id = telegram.questid;
		// telegram.friend must be set here, because its gameuserId is read and sent as the partner
		// id.
		buff.partner_ids = telegram.friend.gameuserId;
		buff.select_deck = telegram.selectDeck;
		
		// Queues a pair under this name: the first lambda returns buff.isLoaded(), and the second
		// invokes the continuation supplied by the constructor.
		QueboxCollection.createQueboxAndAddQue("callQuestStart", ()=>{
			return buff.isLoaded();
        }, ()=>{
			_callback();
		});
	}

	// 05 CoopQuestStartのことたち
	private void callQuestStartMatching( Action _callback )
	{
		LoadJsons_CoopQuestStart buff = LocationEntityBase<DummyLocation>.getInstance().gameObject.AddComponent<LoadJsons_CoopQuestStart>();
		buff.map_id = telegram.mapid;
		buff.part_id = telegram.partid;
		buff.quest_id = telegram.questid;
		buff.select_deck = telegram.selectDeck;
		// Partner ids come from the telegram's partner_ids string rather than from a friend
		// object, so telegram.friend is not read on this path.
		buff.partner_ids = telegram.partner_ids;

		QueboxCollection.createQueboxAndAddQue( "CoopQuestStart", () =>
		{
			return buff.isLoaded();
		}, () =>
		{
			_callback();
		} );
	}

	// 06 大乱闘でも使ってみます
	private void callRaidQuestStart(Action _callback ) {
		// Sends the raid instance id and the lose-soul count instead of map, part and quest ids;
		// telegram.friend must be non-null because its gameuserId is read.
		LoadJsons_RaidQuestStart buff = LocationEntityBase<DummyLocation>.getInstance().gameObject.AddComponent<LoadJsons_RaidQuestStart>();
		buff.mPartnerIds     = telegram.friend.gameuserId;
		buff.mSelectDeck     = telegram.selectDeck;
		buff.mInstanceId     = telegram.RaidInstanceId;
		buff.mLoseSoul       = telegram.RaidLoseSoul;

		QueboxCollection.createQueboxAndAddQue("callRaidQuestStart", ()=>{
			return buff.isLoaded();
		}, ()=>{
			_callback();
		});
	}

	// 99a エラーを受け取って表示+ コールバックを実行する
	private void dispErrorExec( int data_status, Action callback ){
		
		// Maps the status to a message key. Unlisted values take the default common quest error,
		// and the raid statuses use raid keys looked up through the raid team-select location's
		// transform.
		string errorDispMessage = null;
		// Set only for the boss-not-found, already-finished, already-escaped, invalid-term and
		// event-not-found statuses; when it is set, pressing submit also calls GoBackTop.
		bool isRaidBackTop      = false;
		// Casting an int to the enum accepts any value, and values with no case fall through to
		// default.
		switch( (ApiDataStatus.DataStatus) data_status ) {
			default:
				errorDispMessage = Messages.get(LocationEntityBase<DummyLocation>.getInstance().transform, "LoadJsons_QuestStart.error_cmn");
				break;
			case ApiDataStatus.DataStatus.quest_need_stamina:
				errorDispMessage = Messages.get(LocationEntityBase<DummyLocation>.getInstance().transform, "LoadJsons_QuestStart.ResultCode.quest_need_stamina");
				break;
			case ApiDataStatus.DataStatus.quest_event_schedule_error:
		        errorDispMessage = Messages.get(LocationEntityBase<DummyLocation>.getInstance().transform, "LoadJsons_QuestStart.ResultCode.quest_event_schedule_error");
		        break;
			case ApiDataStatus.DataStatus.raid_need_stamina:
		        errorDispMessage = Messages.get(LocationEntityBase<Lobby_RaidBattleTeamSelect>.getInstance().transform, "LoadJsons_RaidQuestStart.ResultCode.raid_need_stamina");
		        break;
			case ApiDataStatus.DataStatus.raid_not_found_boss_instance:
			case ApiDataStatus.DataStatus.raid_battle_already_finish:
			case ApiDataStatus.DataStatus.raid_battle_already_escape:
		        errorDispMessage = Messages.get(LocationEntityBase<Lobby_RaidBattleTeamSelect>.getInstance().transform, "LoadJsons_RaidQuestStart.ResultCode.raid_battle_already_finish");
		        isRaidBackTop = true;
				break;
			case ApiDataStatus.DataStatus.raid_event_invalid_term:
			case ApiDataStatus.DataStatus.raid_event_not_found:
		        errorDispMessage = Messages.get(LocationEntityBase<Lobby_RaidBattleTeamSelect>.getInstance().transform, "LoadJsons_RaidQuestStart.ResultCode.raid_event_invalid_term");
		        isRaidBackTop = true;
		        break;
			case ApiDataStatus.DataStatus.raid_battle_status_invalid:
			case ApiDataStatus.DataStatus.raid_battle_not_entry:
			case ApiDataStatus.DataStatus.raid_battle_already_start:
			case ApiDataStatus.DataStatus.raid_not_found_quest_info:
			case ApiDataStatus.DataStatus.raid_over_item_count:
			case ApiDataStatus.DataStatus.raid_invalid:
				errorDispMessage = Messages.get(LocationEntityBase<Lobby_RaidBattleTeamSelect>.getInstance().transform, "LoadJsons_RaidQuestStart.error_cmn");
		        break;
		}

		// Every case assigns a result of Messages.get, so the else branch is taken only when
		// Messages.get itself returns null.
		if (errorDispMessage != null) {
			// The message is comma-separated and needs at least three parts, or indexing throws.
			// For example, "A,B,OK" passes A and B to the dialog and uses OK as the submit button
			// text.
			var errorMessages = errorDispMessage.Split(',');
			Dictionary<DialogController.selector, DialogController.Customize> custom_convert = new Dictionary<DialogController.selector, DialogController.Customize>();
			custom_convert.Add( DialogController.selector.submit, new DialogController.Customize {
				text = errorMessages[2],
				action = () => {  
					if(callback != null){
						callback();
					}
					DialogController.setActive(false, false);
					LocationEntityBase<BackGroundFrame>.RemoveLocation(this);

					OwnerProfileManager.Reload();

					if (isRaidBackTop) 
					{
						APEvent_Lobby_RaidBattleBase.GoBackTop();
					}
				}
			});

			DialogController.setActive(new string[]{ errorMessages[0], errorMessages[1] }, custom_convert);
		}
		else {
			// Without a message no dialog appears, this state is removed at once, and the callback
			// is never run.
			LocationEntityBase<BackGroundFrame>.RemoveLocation(this);
		}
	}

}
