/*
 * A monster master row keyed by master id, read by the box, evolution and stat calculations;
 * GetAll returns every loaded row as a dictionary.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// モンスター（キャラ）マスタ（キーはマスタID）
/// </summary>
public class LoadJsons_MstMonster : ILoadJsonUserDefault<MstMonster> { }

[System.Serializable]
public class MstMonster : ISetting
{
	/// <summary>
	/// Stored as a string but passed to int.Parse by the box screen to pick the icon atlas, so it
	/// must be numeric.
	/// </summary>
	public string index { get; set; }	// マスタID
	public string name { get; set; }
	public string image { get; set; }
	public string group { get; set; }
	public string chara_book_id { get; set; }	// 図鑑番号（"0" は図鑑なし）
	public int card_type { get; set; }	// ChrDefine.eCardType
	public string sex_id { get; set; }	// ChrDefine.eSex
	public string personal_id { get; set; }
	public int chara_element { get; set; }	// ChrDefine.eElement
	/// <summary>
	/// Also gives the number of '0' rarity marks in the box detail and picks the rarity column in
	/// the exp tables.
	/// </summary>
	public int chara_rare { get; set; }
	public int personality { get; set; }	// ChrDefine.ePersonality
	public string chara_sp_s_id { get; set; }	// MemberSkillSetting のキー
	public string chara_leader_s_id { get; set; }	// LeaderSkillSetting のキー
	public int chara_max_lv { get; set; }
	public int sell_base { get; set; }
	public int min_hp { get; set; }	// レベル1の HP (UtilityGame.CalcHp)
	public int max_hp1 { get; set; }
	public int max_hp2 { get; set; }
	public int min_atk { get; set; }	// レベル1の攻撃力 (UtilityGame.CalcAtk)
	public int max_atk1 { get; set; }
	public int max_atk2 { get; set; }
	public int grow_type { get; set; }	// UtilityGame.GrowType (1 fast, 2 normal, 3 slow)

	public static Dictionary<string, MstMonster> GetAll()
	{
		return ISettingGetter<JsonData, MstMonster>.GetAll();
	}
}
