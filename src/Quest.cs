/*
 * Quest location singleton that receives a QuestCheckTelegram through setTelegram and exposes its
 * ids and co-op fields as read-only properties. setTelegram must come first, because those
 * properties read the telegram directly. The component name gets the quest id appended, and a
 * loader collection built once and cached lists the master data and settings that battle placement
 * reads.
 */
using UnityEngine;

/// <summary>
/// クエスト（バトル）のロケーション。配置は "Quest_<クエストID>" の設定から作る
/// 開始の電文(QuestCheckTelegram)は LLState_Quest が読み込み前に渡す
/// </summary>
public class Quest : LocationDefault<Quest>
{
	/// <summary>
	/// Stored as object and cast on each return; built on the first request and reused after that.
	/// </summary>
	object _collection = null;

	public QuestCheckTelegram questtelegram;
	public bool matchingflg { get; set; }	// 協力プレイ中（切断で false になる）

	public int categ_number { get { return questtelegram.mapid; } }
	public int stage_number { get { return questtelegram.partid; } }
	public int stage_sub_number { get { return questtelegram.questid; } }
	public string vsid { get { return questtelegram.vsid; } }
	public bool host { get { return questtelegram.host; } }
	public string roomid { get { return questtelegram.roomid; } }
	public Room wsClient { get { return questtelegram.wsClient; } }
	public uint MatchingId { get { return questtelegram.MatchingId; } }

	public void setTelegram(QuestCheckTelegram telegram)
	{
		questtelegram = telegram;
		// matchingflg is copied out so co-op can be switched off on the quest alone
		// (RoomEventBattleCommon.clearCoopQuest sets it false) without touching the telegram.
		matchingflg = telegram.matchingflg;
	}

	/// チュートリアル最初のバトル（マップ・パート・クエストが全て 0）
	public bool IsFirstTutorialStage()
	{
		// All three ids must be zero; for example, map 0, part 0, quest 1 is not the first stage.
		return categ_number == 0 && stage_number == 0 && stage_sub_number == 0;
	}

	public override string AutoComponentName()
	{
		return string.Format("{0}_{1}", base.AutoComponentName(), UtilityGame.GetQuestId(questtelegram));
	}

	protected override ILoadStreamUserCollection<Quest> getLSUserCollectionClass()
	{
		if (_collection == null) {
			_collection = new LSUser_Quest<Quest>() { gameObject = gameObject };
		}
		return _collection as ILoadStreamUserCollection<Quest>;
	}
}

public class LSUser_Quest<T> : ILoadStreamUserCollection<T>
{
	/// <summary>
	/// バトルキャラの配置(LPDAppPlayer / LPDAppEnemy / LPDAppGimmick)と結果の画面が読む設定
	/// </summary>
	public override System.Type[] List()
	{
		return new System.Type[] {
			typeof(LoadJsons_MstMonster),
			typeof(LoadJsons_MstUserLevel),
			typeof(LoadJsons_PlayerSetting),
			typeof(LoadJsons_EnemySetting),
			typeof(LoadJsons_GimmickSetting),
			typeof(LoadJsons_MstGimmick),
			typeof(LoadJsons_GimmickSkillSetting),
			typeof(LoadJsons_MemberSkillSetting),
			typeof(LoadJsons_LeaderSkillSetting),
			typeof(LoadJsons_TreasureParamSetting),
			typeof(LoadJsons_BoostSkillSetting),
			typeof(LoadJsons_BoostSkillParam),
			typeof(LoadJsons_EnemySPSkillSetting),
		};
	}
}
