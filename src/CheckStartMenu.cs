/*
 * Start fills status from the main deck, then queues either StartMatching or GetMatchingList
 * followed by JoinMatching; each path ends in onMatching, which copies the room data into status
 * or closes. Update polls WSMatchingView every frame: it copies the connection flag, refreshes the
 * partner and state labels, closes when a disconnect flag is up, and starts the quest once when
 * both sides are ready. The flags mIsStart, mIsLeave and mIsClose keep those steps from running
 * twice. OnDestroy and close both ask status.mClient to destroy the room, unless the quest has
 * started.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// 協力クエストの部屋 (UI_layout_coopteam_check)。入るとサーバーに部屋を作る (StartMatching) か、
/// 募集中の部屋を探して入る (GetMatchingList → JoinMatching) かして status を埋める。
/// status.mHost が入ると WSMatchingView が部屋につなぐ。二人のカードと準備を出し、
/// 二人とも準備ができたら協力クエストを始める。部屋が閉じたら理由を出してタブに戻る
/// </summary>
public class CheckStartMenu : MonoBehaviour
{
	/// <summary>
	/// 次の部屋を自分で作るか (APEvent_Lobby_CoopMatching が決める)
	/// </summary>
	public static bool entryHost;

	/// <summary>
	/// Shared record of this room: the matching fields come from onMatching, and mClient is read
	/// for the room state, the destroy requests and the quest start.
	/// </summary>
	public PublicStatus status = new PublicStatus();
	public bool mIsFriendConnect;		// 相手がつながっている (WSMatchingView.isFriendConnect の写し)
	/// <summary>
	/// Update checks both of these every frame, and either one closes the screen; the friend-left
	/// reason wins the message when both are set.
	/// </summary>
	public bool mIsDisconnectOrder;		// 部屋が閉じた
	public bool mIsFriendRoomOutOrder;	// 相手が出て部屋が閉じた

	/// <summary>
	/// mIsStart blocks a second quest start and keeps OnDestroy from destroying the room; mIsLeave
	/// makes the close show no dialog; mIsClose stops Update for good.
	/// </summary>
	bool mIsStart, mIsLeave, mIsClose;

	/// <summary>
	/// Read again on every access, so it always reflects the Lobby_Coop location's current quest
	/// choice.
	/// </summary>
	static LobbyCoopCurrent current { get { return LocationEntityBase<Lobby_Coop>.getInstance().currentData; } }

	UILabel label(string path) { return transform.Find(path).GetComponent<UILabel>(); }

	/// <summary>
	/// Keys are prefixed with "CheckStartMenu." and read from the messages of the
	/// Lobby_CoopCheckStart location, not from this object.
	/// </summary>
	string message(string key) { return Messages.get(LocationEntityBase<Lobby_CoopCheckStart>.getInstance().transform, "CheckStartMenu." + key); }

	void Start()
	{
		// Set before anything else, because the partner role label in Update depends on it.
		status.mUserHost = entryHost;
		setMyStatus();
		label("Label_quest").text = current.current_questsub.name;
		label("my/Label_name").text = status.mUserName;
		label("my/Label_unit").text = units(status.mInventoryIdLeader, status.mLevelLeader, status.mInventoryIdSub, status.mLevelSub);
		if (entryHost) {
			LoadJsons_StartMatching load = gameObject.AddComponent<LoadJsons_StartMatching>();
			load.map_id = current.current_quest.map_id;
			load.part_id = current.current_quest.part_id;
			load.quest_id = current.current_questsub.quest_id;
			QueboxCollection.createQueboxAndAddQue("CheckStartMenu.StartMatching", load.isLoaded, () => onMatching(load));
		}
		else {
			LoadJsons_GetMatchingList load = gameObject.AddComponent<LoadJsons_GetMatchingList>();
			load.map_id = current.current_quest.map_id;
			load.part_id = current.current_quest.part_id;
			load.quest_id = current.current_questsub.quest_id;
			QueboxCollection.createQueboxAndAddQue("CheckStartMenu.GetMatchingList", load.isLoaded, () => {
				// Unity delays Destroy until the end of the frame, so reading
				// load.response_container below still works.
				Destroy(load);
				// Joins the first room in the list; a nonzero data_status or an empty list ends
				// with the NoRoom message.
				MatchingInfo m = MatchingInfo.First();
				if (load.response_container.data_status != 0 || m == null) {
					close(message("NoRoom"));
					return;
				}
				LoadJsons_JoinMatching join = gameObject.AddComponent<LoadJsons_JoinMatching>();
				join.matching_id = m.matchingId;
				QueboxCollection.createQueboxAndAddQue("CheckStartMenu.JoinMatching", join.isLoaded, () => onMatching(join));
			});
		}
	}

	// 自分のカード: 名前と主催デッキの先頭二体。HP と攻撃力はデッキの全員の合計
	void setMyStatus()
	{
		status.mUserName = ParameterUserProfile.OwnerProfile.nickname;
		// Picks the first deck marked isMain; with none, status keeps only the nickname and the
		// deck id stays unset.
		DeckData deck = ISettingGetter<JsonData_GetDeckDataAll, DeckData>.GetAll().Values.FirstOrDefault(d => d.isMain);
		if (deck == null || deck.userInventoryIds == null) { return; }
		status.mDeckId = deck.deckId.ToString();
		// Members whose lobby row or master row is missing are skipped, so they add nothing to the
		// HP and attack totals.
		foreach (string id in deck.userInventoryIds) {
			TrnMonster trn = ISettingGetter<JsonData_LobbyMonster, TrnMonster>.table(id);
			MstMonster mst = trn != null ? ISettingGetter<LitJson.JsonData, MstMonster>.table(trn.inventoryId) : null;
			if (mst == null) { continue; }
			status.mHpTotal += UtilityGame.CalcHp(mst.index, trn.level, mst.min_hp, mst.max_hp1, mst.max_hp2, mst.chara_rare, mst.grow_type, trn.limitBreak);
			status.mAttackTotal += UtilityGame.CalcAtk(mst.index, trn.level, mst.min_atk, mst.max_atk1, mst.max_atk2, mst.chara_rare, mst.grow_type, trn.limitBreak);
		}
		// ElementAtOrDefault returns null instead of throwing when the deck has fewer than two
		// members.
		TrnMonster leader = ISettingGetter<JsonData_LobbyMonster, TrnMonster>.table(deck.userInventoryIds.ElementAtOrDefault(0));
		TrnMonster sub = ISettingGetter<JsonData_LobbyMonster, TrnMonster>.table(deck.userInventoryIds.ElementAtOrDefault(1));
		if (leader != null) {
			// inventoryId is a numeric string; int.Parse throws on anything else.
			status.mInventoryIdLeader = int.Parse(leader.inventoryId);
			status.mLevelLeader = leader.level;
			status.mLimitBreakLeader = leader.limitBreak;
			status.mAwakeLevelLeader = leader.awakeLevel;
			status.mAwRank = leader.awakeRank;
			MstMonster mst = ISettingGetter<LitJson.JsonData, MstMonster>.table(leader.inventoryId);
			status.mLeaderSkillId = mst != null ? mst.chara_leader_s_id : null;
		}
		if (sub != null) {
			status.mInventoryIdSub = int.Parse(sub.inventoryId);
			status.mLevelSub = sub.level;
			status.mLimitBreakSub = sub.limitBreak;
			status.mAwakeLevelSub = sub.awakeLevel;
		}
	}

	// 二体の表示。サブの枠が空 (ID 0) なら何も出さない
	static string units(int leaderId, int leaderLevel, int subId, int subLevel)
	{
		// Example: units(101, 30, 205, 12) gives "101 Lv30 / 205 Lv12", and units(101, 30, 0, 5)
		// gives "101 Lv30".
		return leaderId + " Lv" + leaderLevel + (subId != 0 ? " / " + subId + " Lv" + subLevel : string.Empty);
	}

	// 部屋が決まった。部屋のサーバーは LoaderSetting のもの。mHost を最後に入れる (WSMatchingView がつなぎ始める)
	void onMatching(ILoadJsonUserNlib<JsonData_Matching, MatchingInfo> load)
	{
		Destroy(load);
		MatchingInfo m = MatchingInfo.First();
		// Any nonzero data_status or missing MatchingInfo closes with the Error message, so status
		// stays without a host.
		if (load.response_container.data_status != 0 || m == null) {
			close(message("Error"));
			return;
		}
		status.mMatchingId = m.matchingId;
		status.mServerVersion = m.serverVersion;
		status.mPass = m.pass;
		status.mRoomId = m.roomId;
		status.mPort = (uint)LoaderSetting.instance.room_port;
		status.mHost = LoaderSetting.instance.room_host;
	}

	void Update()
	{
		WSMatchingView view = WSMatchingView.Instance;
		// Copied before the mIsClose check, so the flag stays current even after closing.
		mIsFriendConnect = view.isFriendConnect;
		if (mIsClose) { return; }
		if (mIsDisconnectOrder || mIsFriendRoomOutOrder) {
			// A leave the player chose shows no dialog; otherwise the friend-left text is used, or
			// Disconnect.
			close(mIsLeave ? null : message(mIsFriendRoomOutOrder ? "FriendRoomOut" : "Disconnect"));
			return;
		}
		WSUserBCData.MatchingUserDataNotify friend = view.friendPlayerViewInfo;
		// Shows the partner's role, the opposite of ours: as host the partner is labelled guest.
		label("friend/Label_role").text = mIsFriendConnect ? (status.mUserHost ? TextConst.CHECKSTARTMENU_GUEST : TextConst.CHECKSTARTMENU_FRIEND_HOST) : string.Empty;
		label("friend/Label_name").text = mIsFriendConnect ? friend.name : string.Empty;
		label("friend/Label_unit").text = mIsFriendConnect ? units(friend.unit1.id, friend.unit1.level, friend.unit2.id, friend.unit2.level) : string.Empty;
		// Priority of the state text: Start, then Ready, then Friend, then Wait.
		label("Label_state").text = message(view.isQuestReady ? "Start" : view.isMyReadyOrder ? "Ready" : mIsFriendConnect ? "Friend" : "Wait");

		// 二人とも準備ができた: 協力クエストを始める (相手は助っ人になる)
		if (view.isQuestReady && !mIsStart) {
			mIsStart = true;
			status.mPartnerIds = friend.gameuserId;
			LobbyCoopCurrent cur = current;
			int deck;
			// TryParse leaves deck at 0 when mDeckId is empty or not numeric, as when no main deck
			// was found.
			int.TryParse(status.mDeckId, out deck);
			LoadBase.isLoading(true, "CoopStartPreLoading");
			BackGroundFrame.additive_state = new LLState_QuestCheck(cur.current_quest.map_id, cur.current_quest.part_id, cur.current_questsub.quest_id
				, cur.current_questsub.name, deck, status.mClient.mMyVsid, status.mUserHost, status.mRoomId, status.mClient, status.mMatchingId, status.mPartnerIds
				, () => Event_Select_Leave());
		}
	}

	// 準備完了 (二人ともつながってから)
	void Event_Select_Start()
	{
		// Ignored until the partner is connected, so a ready signal is never sent to a half-empty
		// room.
		if (!mIsFriendConnect) { return; }
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		WSMatchingView.Instance.sendQuestReady();
	}

	/// <summary>
	/// 部屋を出る。まだつないでいなければそのまま戻る
	/// </summary>
	public void Event_Select_Leave()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		mIsLeave = true;
		// With a live room, leaving waits for the room-out flags to reach Update; with no client
		// or a room already left, it closes at once.
		if (status.mClient != null && status.mClient.mRoomState != Room.RoomState.RoomOut) {
			WSMatchingView.Instance.requestRoomOut();
		}
		else {
			close(null);
		}
	}

	// 画面が閉じた: クエストに入るのでなければ部屋も閉じる (相手には退室が伝わる)
	void OnDestroy()
	{
		// Leaving the screen without starting the quest still tears down the room.
		if (!mIsStart && status.mClient != null) {
			status.mClient.requestDestroyRoom(Room.RoomDestroyReason.normal);
		}
	}

	// タブに戻る。text があればその理由を出す (タイトル,本文,ボタン)
	void close(string text)
	{
		// Set first so Update does nothing on the following frames.
		mIsClose = true;
		if (status.mClient != null) {
			status.mClient.requestDestroyRoom(Room.RoomDestroyReason.normal);
		}
		if (text != null) {
			// The text is split on commas into title, body and button; the button hides the dialog
			// without the cancel sound.
			DialogController.setActive(text.Split(','), () => DialogController.setActive(false, false));
		}
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Coop));
	}
}
