/// <summary>
/// キャラクター関連の定義（列挙・定数）
/// マスタ・設定の文字列は Enum.Parse で読むので、数値の文字列でも受け付ける
/// </summary>
public static class ChrDefine
{
	/// <summary>
	/// Weak matchups use 2.0 and resisted ones 0.5; these two values are the only factors defined
	/// here.
	/// </summary>
	public const float STRONG_TABLE_2_0 = 2.0f;	// 属性相性：弱点
	public const float STRONG_TABLE_0_5 = 0.5f;	// 属性相性：耐性

	/// <summary>
	/// Every enum here starts with NONE at 0, so "0" or a default value reads as NONE.
	/// </summary>
	public enum eSex { NONE, MALE, FEMALE }
	// 熱情・冷靜・純真・魅力・心理
	public enum eElement { NONE, PASSION, COOL, PURE, CHARM, MENTAL }
	/// <summary>
	/// Has NONE alone, so any other name fails Enum.Parse, while any numeric string still parses,
	/// to an unnamed value.
	/// </summary>
	public enum ePersonality { NONE }
	public enum eCardType
	{
		NONE,
		/// <summary>
		/// Values follow their position: ChrDefine_CARD_TYPE_1 is 1 up to ChrDefine_CARD_TYPE_8 at
		/// 8, so "3" parses as ChrDefine_CARD_TYPE_3.
		/// </summary>
		ChrDefine_CARD_TYPE_1, ChrDefine_CARD_TYPE_2, ChrDefine_CARD_TYPE_3, ChrDefine_CARD_TYPE_4,
		ChrDefine_CARD_TYPE_5, ChrDefine_CARD_TYPE_6, ChrDefine_CARD_TYPE_7, ChrDefine_CARD_TYPE_8,
	}
	public enum eSPSkill { NONE, ATTACK_UP, RECOVERY, SPEED_UP }
	public enum ePassiveSkill { NONE, ATTACK_UP, HP_UP }
	public enum eBoostSkill { NONE, ATTACK_UP, SPEED_UP }
	// お宝の種類（TreasureParamSetting のキー）
	public enum eTreasure { NONE, PLAYER_CAGE, ENEMY_CAGE }
	public enum eEnemyType { NONE, NORMAL, BOSS }
	public enum eEnemySubType { NONE, SPECIAL }	// スペシャルのみ
	public enum eEnemySPSkillTrg { NONE, TURN, HP }
	public enum eEnemySPSkillType { NONE, ATTACK, DEFENCE }
	public enum eSkillRange { NONE, SINGLE, ALL }
	public enum eSkillSize { NONE, S, M, L }
	public enum eEnemySPSkillDisableTrg { NONE, TURN, BREAK }
}
