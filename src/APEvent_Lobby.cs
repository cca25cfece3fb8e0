/*
 * Footer tab bar of the lobby: most buttons play the accept sound and pass a screen-state type to
 * select, where InterPredicate may veto the switch before the state changes and the information
 * window for that type is called.
 */
using System;

/// <summary>
/// ロビーのフッター。ボタンでタブを切り替えて案内を出す
/// </summary>
public class APEvent_Lobby : APEvent_Lobby_ChildBase
{
	/// <summary>
	/// 設定されていて false を返せばタブを切り替えない (切り替えるたびに外れる)
	/// </summary>
	public static Predicate<Type> InterPredicate;

	// ロビーを開いた時 : ホームを選ぶ
	void Event_Select_Home_Frist()
	{
		// The first-open handler plays no sound.
		select(typeof(LLState_Lobby_Home));
	}

	void Event_Select_Home()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		select(typeof(LLState_Lobby_Home));
	}

	void Event_Select_QuestMode()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		select(typeof(LLState_Lobby_QuestMode));
	}

	void Event_Select_Monster()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		select(typeof(LLState_Lobby_Monster));
	}

	void Event_Select_Shop()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		select(typeof(LLState_Lobby_Shop));
	}

	void Event_Select_Gasha()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		select(typeof(LLState_Lobby_Gasha));
	}

	void Event_Select_Friend()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		select(typeof(LLState_Lobby_Friend));
	}

	void Event_Select_Other()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		select(typeof(LLState_Lobby_Other));
	}

	void Event_Select_Raid()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		select(typeof(LLState_Lobby_RaidBattle));
	}

	void Event_Select_Lobi()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		select(typeof(LLState_Lobby_Lobi));
	}

	void Event_Select_Mission()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		select(typeof(LLState_Lobby_MissionList));
	}

	void Event_Select_MedalExchange()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		select(typeof(LLState_Lobby_MedalExchange));
	}

	protected static void select(Type t)
	{
		// When InterPredicate is set and returns false for the type, nothing changes: neither
		// changeState nor the information window runs. A null predicate lets every switch through.
		if (InterPredicate != null && !InterPredicate(t)) {
			return;
		}
		// The state changes first, then callInformationWindow receives the same type.
		changeState(t);
		APEvent_Lobby_Home.callInformationWindow(t);
	}
}
