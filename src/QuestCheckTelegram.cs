/// <summary>
/// クエスト開始からバトル・結果まで持ち回る電文
/// </summary>
public class QuestCheckTelegram
{
	/// <summary>
	/// Map, part and quest ids, which Quest exposes as categ_number, stage_number and
	/// stage_sub_number.
	/// </summary>
	public int mapid, partid, questid;
	public string questName;
	public QuestCooper friend;	// 助っ人（協力プレイでは相手）
	public UserProfile profile;
	public int selectDeck;
	public bool onclear;	// クリア後（ストーリーシーンのID）

	// 協力プレイ
	public bool matchingflg;
	public string vsid;
	public bool host;
	public string roomid;
	public uint MatchingId;
	public Room wsClient;
	public string partner_ids;

	// 大乱闘
	public bool RaidBattleMode;
	public int RaidInstanceId;
	public int RaidLoseSoul;
	public bool IsMyRaidBattle;

	/// <summary>
	/// The start result; QuestEnd sends its instanceId, or an empty string when this is null.
	/// </summary>
	public QuestStartResult QuestStartResultData;
}
