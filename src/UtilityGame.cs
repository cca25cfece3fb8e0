/*
 * Computes card and user values from master tables: stats with level growth and limit-break
 * bonuses, levels and exp from cumulative exp tables, sell, power-up and evolution costs,
 * limit-break materials and rates, plus asset names, layer masks and quest ids. Tables are fetched
 * through ISettingGetter<JsonData, T> on each call, with ILoadJsonUserDefault used for evolution
 * existence checks. Per-rarity or per-grow-type columns are found by building a property name and
 * reading it through MyRefretion.GetProperty. Missing rows or wrongly typed columns end in 0, an
 * empty result or -1, often with a Debug.LogError, and no static state changes between calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using LitJson;

public class UtilityGame
{
	/// <summary>
	/// Maps grow_type 1 to 3 to the prefix of the MstGrowCoef property name built in CalcPoint; any
	/// other grow_type makes the indexer there throw KeyNotFoundException.
	/// </summary>
	public static readonly Dictionary<int, string> GrowType = new Dictionary<int, string>()
	{
		{ 1, "fast" },
		{ 2, "normal" },
		{ 3, "slow" },
	};
	
	public static readonly int BreakUpNum = 10;			///< 素材合成での最大上限値
	public static readonly float SameElemBonus = 1.2f;	///< 強化時のボーナス

	public static readonly int ChrThreshold = 30;		///*< 立ち絵画像の閾値 */
	public static readonly int ChrIconThreshold = 30;	///*< キャラアイコン画像の閾値 */
	public static readonly int CardIconThreshold = 30;	///*< カードアイコン画像の閾値 */

	/// <summary>
	/// Ids of OtherNum or more split into a category, id / OtherNum, whose asset numbers start at
	/// OtherTreshold times that category; see GetChrAssetFromNo.
	/// </summary>
	public static readonly int OtherNum = 1000;
	public static readonly int OtherTreshold = 100;


	// 最大レベルの算出
	public static int CalcMaxLv(string mst_id)
	{
		// Returns 0 when mst_id has no MstMonster row or its row is null.
		Dictionary<string, MstMonster> dic = ISettingGetter<JsonData, MstMonster>.GetAll();
		if (!dic.ContainsKey(mst_id))
		{
			return 0;
		}
		MstMonster status = dic[mst_id];
		if (status == null)
		{
			Debug.LogError("CalcMaxLv: MstMonster is null");
			return 0;
		}
		return status.chara_max_lv;
	}
	// HP算出
	public static int CalcHp(string mst_id, int now_lv, int min_hp, int max_hp1, int max_hp2, int rare, int grow_type, int limit_break_count)
	{
		return CalcPoint(mst_id, now_lv, min_hp, max_hp1, max_hp2, rare, grow_type, limit_break_count);
	}
	// Atk算出
	public static int CalcAtk(string mst_id, int now_lv, int min_atk, int max_atk1, int max_atk2, int rare, int grow_type, int limit_break_count)
	{
		return CalcPoint(mst_id, now_lv, min_atk, max_atk1, max_atk2, rare, grow_type, limit_break_count);
	}
	// Fp算出
	public static int CalcFp(string mst_id, int now_lv, int min_fp, int max_fp1, int max_fp2, int rare, int grow_type, int limit_break_count)
	{
		return CalcPoint(mst_id, now_lv, min_fp, max_fp1, max_fp2, rare, grow_type, limit_break_count);
	}
	/// <summary>
	/// Shared formula behind CalcHp, CalcAtk and CalcFp: min_point plus a level-scaled share of the
	/// range up to max_point1, plus a limit-break bonus. Example: min 200, max1 1000, coef 5000 and
	/// break_up 100 give 200 + 800 * 5000 / 10000 + 100 = 700.
	/// </summary>
	private static int CalcPoint(string mst_id, int now_lv, int min_point, int max_point1, int max_point2, int rare, int grow_type, int limit_break_count)
	{
		// Stays 0 when the card has no MstLimitBreakMaterial row, which makes break_up 0.
		// Otherwise the percent becomes a coefficient: 5 is 0.05, so max_point1 1000 and
		// limit_break_count 2 give break_up 100; the added 0.0001 keeps a float product just below
		// a whole number from truncating down.
		float limitbreak_param_rate = 0.0f;

		// カードの限界突破パラメータ割合の取得
		{
			Dictionary<string, MstLimitBreakMaterial> dic = ISettingGetter<JsonData, MstLimitBreakMaterial>.GetAll();
			if( dic.ContainsKey( mst_id ) )
			{
				limitbreak_param_rate = Utility.PercentToCoef( dic[mst_id].limitbreak_param_rate );
			}
		}

		// 限界突破補正の算出
		int break_up = (int)(max_point1 * limit_break_count * limitbreak_param_rate + 0.0001f);
		// 基礎レベル1は経験値テーブルや成長タイプを考慮せず、_minとbreak_upの加算のみで算出を行う
		if( now_lv <= 1 )
			{
			// Level 1 or lower skips the growth table and returns min_point plus break_up.
			return(min_point + break_up);
			}

		// レベルによる成長補正の取得
		MstGrowCoef status = ISettingGetter<JsonData, MstGrowCoef>.table(now_lv.ToString());
		if( status == null )
		{
			Debug.LogError("CalcHp: MstGrowCoef is null");
			return 0;
		}

		// MstGrowCoef.xxxx_raritynx
		string paramName = string.Format("{0}_{1}", GrowType[grow_type], rare);
		// The column is chosen by name: grow_type 2 and rare 3 read the property normal_3; a
		// missing property returns 0 without logging.
		PropertyInfo paramInfo = MyRefretion.GetProperty<MstGrowCoef>(status, paramName);
		if (paramInfo == null)
		{
			return 0;
		}
		object paramValue = paramInfo.GetValue(status, null);
		if (paramValue.GetType() != typeof(int))
		{
			Debug.LogError("CalcHp: {0} is not int", paramName);
			return 0;
		}
		int coef = (int)paramValue;

		// coef is in ten-thousandths, so 10000 reaches max_point1 plus break_up; the 0.0001 again
		// guards truncation.
		return(int)(min_point + ((float)max_point1 - min_point) * coef / 10000.0f + break_up + 0.0001f);
	}
	// 上限値算出( 主に素材合成用 )
	public static int CalcHpLimitBreakPoint(string mst_id, int max_hp1, int limit_break_count)
	{
		return CalcLimitBreakPoint(mst_id, max_hp1, limit_break_count);
	}
	// 上限値算出( 主に素材合成用 )
	public static int CalcAtkLimitBreakPoint(string mst_id, int max_atk1, int limit_break_count)
	{
		return CalcLimitBreakPoint(mst_id, max_atk1, limit_break_count);
	}
	// 上限値算出( 主に素材合成用 )
	public static int CalcFpLimitBreakPoint(string mst_id, int max_fp1, int limit_break_count)
	{
		return CalcLimitBreakPoint(mst_id, max_fp1, limit_break_count);
	}
	// 上限値算出 ( 主に素材合成用 )
	private static int CalcLimitBreakPoint(string mst_id, int max_point1, int limit_break_count)
	{
		// Returns only the break_up part of CalcPoint with the same rate lookup: 0 without a
		// MstLimitBreakMaterial row, otherwise max_point1 * limit_break_count * rate percent.
		float limitbreak_param_rate = 0.0f;

		// カードの限界突破パラメータ割合の取得
		{
			Dictionary<string, MstLimitBreakMaterial> dic = ISettingGetter<JsonData, MstLimitBreakMaterial>.GetAll();
			if( dic.ContainsKey( mst_id ) )
			{
				limitbreak_param_rate = Utility.PercentToCoef( dic[mst_id].limitbreak_param_rate );
			}
		}

		// 限界突破補正の算出
		return (int)(max_point1 * limit_break_count * limitbreak_param_rate + 0.0001f);
	}
	// 売却金額の算出
	public static int CalcSellPrice(int now_lv, string mst_id)
	{
		MstMonster status = ISettingGetter<JsonData, MstMonster>.table(mst_id);
		if (status == null)
		{
			Debug.LogError("CalcSellPrice: MstMonster is null");
			return 0;
		}
		return CalcSellPrice(now_lv, status.sell_base);
	}
	public static int CalcSellPrice(int now_lv, int sell_base)
	{
		// Each level adds 10% of sell_base: level 5 with sell_base 200 gives 1.5 * 200 = 300.
		return (int)((1 + now_lv * 0.1f) * sell_base + 0.0001f);
	}

	// レベル算出
	public static int CalcLvFromTotalExp(int rare, int totalExp)
	{
		// Row i's total_exp{rare} is the cumulative exp for level i; the scan from level 2 returns
		// the level before the first row that exceeds totalExp, is 0 or is missing. Rows 2:100,
		// 3:250, 4:450 with totalExp 300 stop at row 4 and return 3.
		Dictionary<string, MstBuildUp> dic = ISettingGetter<JsonData, MstBuildUp>.GetAll();

		// The bound dic.Count + 1 lets the scan reach the first key past the table, so with keys 1
		// to N a totalExp above every row returns N; an empty table skips the loop and returns 0
		// with an error.
		for (int i = 2; i <= dic.Count + 1; ++i)
		{
			// 最大レベルを超えてたら最大レベル
			if (!dic.ContainsKey(i.ToString()))
			{
				return i - 1;
			}
			MstBuildUp status = dic[i.ToString()];
			string paramName = string.Format("total_exp{0}", rare);
			PropertyInfo paramInfo = MyRefretion.GetProperty<MstBuildUp>(status, paramName);
			object paramValue = paramInfo.GetValue(status, null);
			if( paramValue.GetType() != typeof(int))
			{
				Debug.LogError("CalcLvFromTotalExp: {0} is not int", paramName);
				return 0;
			}
			int totalExpTable = (int)paramValue;
			// 0はあり得ないので最大レベルとしておく
			if( totalExpTable == 0 )
			{
				return i - 1;
			}
			if (totalExpTable > totalExp)
			{
				return i - 1;
			}
		}
		Debug.LogError("CalcLvFromTotalExp: calc error  rare:{0}, toralExp:{1}", rare, totalExp);
		return 0;
	}
	// 現在レベルの残り貯蓄経験値算出
	public static int CalcExpFromTotalExp(int rare, int totalExp)
	{
		// Walks the same rows as CalcLvFromTotalExp, keeping totalExp minus the last row not above
		// it, the exp gained inside the current level. With rows 2:100, 3:250, 4:450 and totalExp
		// 300, exp becomes 200 then 50, and row 4 returns 50; past the top row the same remainder
		// is returned.
		int exp = totalExp;
		{   // LV2からLVMAXまで順番に判定
			Dictionary<string, MstBuildUp> dic = ISettingGetter<JsonData, MstBuildUp>.GetAll();

			for (int i = 2; i <= dic.Count + 1; ++i)
			{
				// 最大レベルを超えてたら最大レベルなので残りは０
				if (!dic.ContainsKey(i.ToString()))
				{
					return exp;
				}
				MstBuildUp status = dic[i.ToString()];
				string paramName = string.Format("total_exp{0}", rare);
				PropertyInfo paramInfo = MyRefretion.GetProperty<MstBuildUp>(status, paramName);
				object paramValue = paramInfo.GetValue(status, null);
				if (paramValue.GetType() != typeof(int))
				{
					Debug.LogError("CalcExpFromTotalExp: {0} is not int", paramName);
					return 0;
				}
				int totalExpTable = (int)paramValue;

				// 0はあり得ないので最大レベルとしておく
				// 最大レベルなので残りは０
				if (totalExpTable == 0)
				{
					return exp;
				}
				else if (totalExpTable > totalExp)
				{
					// totalExpTableはレベルアップの値。カードの成長途中だったらここに来る
					return exp;
				}
				else
				{
					// 現在レベルの獲得経験値の算出
					exp = totalExp - totalExpTable;
				}
			}
		}
		Debug.LogError("CalcExpFromTotalExp: calc error  rare:{0}, toralExp:{1}", rare, totalExp);
		return 0;
	}
	// 現在レベルの累計取得経験値( すでにレベルアップの累計取得経験値を引いたもの )
	public static int CalcNowLvTotalExp(int rare, int now_lv)
	{
		Dictionary<string, MstBuildUp> dic = ISettingGetter<JsonData, MstBuildUp>.GetAll();

		// 現在レベルがマスタに無い( 最大値を超えている )
		if (!dic.ContainsKey(now_lv.ToString()))
		{
			Debug.LogError("CalcNextExp: lv {0} is not define", now_lv);
			return 0;
		}

		// The result is the cumulative threshold of now_lv itself, not exp earned within the
		// level.
		MstBuildUp nowStatus = dic[now_lv.ToString()];
		string paramName = string.Format("total_exp{0}", rare);
		PropertyInfo paramInfo = MyRefretion.GetProperty<MstBuildUp>(nowStatus, paramName);
		object paramValue = paramInfo.GetValue(nowStatus, null);
		if (paramValue.GetType() != typeof(int))
		{
			Debug.LogError("CalcNextExp: {0} is not int", paramName);
			return 0;
		}
		int nowTotalExp = (int)paramValue;

		return nowTotalExp;
	}
	// レベルアップの必要経験値算出
	public static int CalcNextLvExp(int rare, int now_lv)
	{
		Dictionary<string, MstBuildUp> dic = ISettingGetter<JsonData, MstBuildUp>.GetAll();

		// 現在レベルがマスタに無い( 最大値を超えている )
		if (!dic.ContainsKey(now_lv.ToString()))
		{
			Debug.LogError("CalcNextExp: lv {0} is not define", now_lv);
			return 0;
		}
		// 次レベルがマスタに無い( 本来出ない )
		if (!dic.ContainsKey((now_lv + 1).ToString()))
		{
			Debug.LogError("CalcNextExp: lv {0} is not define", now_lv+1);
			return 0;
		}
		
		MstBuildUp nowStatus = dic[now_lv.ToString()];
		MstBuildUp nextStatus = dic[(now_lv+1).ToString()];
		string paramName = string.Format("total_exp{0}", rare);
		// The PropertyInfo taken from nowStatus is reused on nextStatus; both are MstBuildUp, so
		// the same total_exp{rare} column is read for the two levels.
		PropertyInfo paramInfo = MyRefretion.GetProperty<MstBuildUp>(nowStatus, paramName);

		// 現在総取得経験値
		object nowParamValue = paramInfo.GetValue(nowStatus, null);
		if( nowParamValue.GetType() != typeof(int))
		{
			Debug.LogError("CalcNextExp: {0} is not int", paramName);
			return 0;
		}
		int nowTotalExp = (int)nowParamValue;
		// 現在総取得経験値 + 次レベルまでの必要経験値
		object nextParamValue = paramInfo.GetValue(nextStatus, null);
		if (nextParamValue.GetType() != typeof(int))
		{
			Debug.LogError("CalcNextExp: {0} is not int", paramName);
			return 0;
		}
		int nextTotalExp = (int)nextParamValue;

		// The difference of cumulative rows, 450 - 250 = 200 for level 3 with the rows above,
		// clamped so a next row of 0 or below the current one gives 0.
		return Math.Max( nextTotalExp - nowTotalExp, 0 );
	}
	// パワーアップ時の獲得経験値
	public static int CalcPowerUpExp(int rare, int lv, int exp_base, int base_element, int powerup_element)
	{
		// 属性による影響
		float elem_bonus = 1.0f;

		// 基礎経験値の取得
		MstExpTable status = ISettingGetter<JsonData, MstExpTable>.table(lv.ToString());
		// Base exp is column exp_table{rare} of the MstExpTable row for lv.
		string paramName = string.Format("exp_table{0}", rare);
		PropertyInfo paramInfo = MyRefretion.GetProperty<MstExpTable>(status, paramName);
		object paramValue = paramInfo.GetValue(status, null);
		if( paramValue.GetType() != typeof(int))
		{
			Debug.LogError("CalcPowerUpExp: {0} is not int", paramName);
			return 0;
		}

		// 属性が同じは1.2倍
		if (base_element != 0 && base_element == powerup_element)
		{
			elem_bonus = SameElemBonus;
		}

		// Scaled then truncated toward zero with no epsilon: base 100 and exp_base 50 with
		// matching nonzero elements give 150 * 1.2 = 180; element 0 never earns the bonus.
		return (int)(((int)paramValue + exp_base) * elem_bonus);
	}

	// パワーアップ時の必要コイン算出
	public static int CalcPowerUpPrice(int now_lv)
	{
		// 100 coins per level, so level 7 costs 700.
		return now_lv * 100;
	}

	// システム上、一部を覗いて、自分で自分を限界突破出来ない。
	// とりあえず、自分で自分を限界突破出来ないかのチェックを入れておく。
	public static bool CheckLimitBreakMaterial(string mst_id_src, string mst_id_dist)
	{
		// Null or empty ids, or a source without a MstLimitBreakMaterial row, give false.
		if (string.IsNullOrEmpty(mst_id_src) || string.IsNullOrEmpty(mst_id_dist))
		{
			return false;
		}
		Dictionary<string, MstLimitBreakMaterial> dic = ISettingGetter<JsonData, MstLimitBreakMaterial>.GetAll();

		if (!dic.ContainsKey(mst_id_src))
		{
			return false;
		}

		MstLimitBreakMaterial tmp = dic[mst_id_src];

		return ( 
			tmp.material_inventory_id_1 == mst_id_dist ||
			tmp.material_inventory_id_2 == mst_id_dist ||
			tmp.material_inventory_id_3 == mst_id_dist ||
			tmp.material_inventory_id_4 == mst_id_dist ||
			tmp.material_inventory_id_5 == mst_id_dist ||
			tmp.material_inventory_id_6 == mst_id_dist ||
			tmp.material_inventory_id_7 == mst_id_dist ||
			tmp.material_inventory_id_8 == mst_id_dist ||
			tmp.material_inventory_id_9 == mst_id_dist ||
			tmp.material_inventory_id_10 == mst_id_dist );

	}
	// 選択されたマテリアルの確率を算出する。
	public static int CheckLimitBreakRate(string mst_id_src, string mst_id_dist)
	{
		if (string.IsNullOrEmpty(mst_id_src) || string.IsNullOrEmpty(mst_id_dist))
		{
			return 0;
		}
		Dictionary<string, MstLimitBreakMaterial> dic = ISettingGetter<JsonData, MstLimitBreakMaterial>.GetAll();

		if (!dic.ContainsKey(mst_id_src))
		{
			return 0;
		}

		MstLimitBreakMaterial tmp = dic[mst_id_src];
		string rate = string.Empty;

		// Slots are checked from 1 to 10 and the first match supplies its rate_N string, so a
		// later slot with the same id is never read.
		if( tmp.material_inventory_id_1 == mst_id_dist )
		{
			rate = tmp.rate_1;
		}
		else if (tmp.material_inventory_id_2 == mst_id_dist)
		{
			rate = tmp.rate_2;
		}
		else if (tmp.material_inventory_id_3 == mst_id_dist)
		{
			rate = tmp.rate_3;
		}
		else if (tmp.material_inventory_id_4 == mst_id_dist)
		{
			rate = tmp.rate_4;
		}
		else if (tmp.material_inventory_id_5 == mst_id_dist)
		{
			rate = tmp.rate_5;
		}
		else if (tmp.material_inventory_id_6 == mst_id_dist)
		{
			rate = tmp.rate_6;
		}
		else if (tmp.material_inventory_id_7 == mst_id_dist)
		{
			rate = tmp.rate_7;
		}
		else if (tmp.material_inventory_id_8 == mst_id_dist)
		{
			rate = tmp.rate_8;
		}
		else if (tmp.material_inventory_id_9 == mst_id_dist)
		{
			rate = tmp.rate_9;
		}
		else if (tmp.material_inventory_id_10 == mst_id_dist)
		{
			rate = tmp.rate_10;
		}
		else
		{
			// ここに来るはずはないが、何かしらの理由で来た時のため
			rate = string.Empty;
		}
		// No match or an empty rate gives 0; a non-numeric rate makes int.Parse throw
		// FormatException.
		int rateValue = 0;
		if (!string.IsNullOrEmpty(rate))
		{
			rateValue = int.Parse(rate);
		}
		else
		{
			rateValue = 0;
		}
		return rateValue;
	}
	public static int GetLimitBreakMax(string mst_id)
	{
		Dictionary<string, MstLimitBreakMaterial> dic = ISettingGetter<JsonData, MstLimitBreakMaterial>.GetAll();

		if (!dic.ContainsKey(mst_id))
		{
			return 0;
		}
		return dic[mst_id].limit_break;
	}

	// 進化素材の算出  0:素材が足りないか、進化出来ない  0以外:立ち絵画像の名称
	public static string[] CalcEvolMaterial(string mst_id)
	{
		// Existence is checked in the ILoadJsonUserDefault instance's table, then the row is read
		// through ISettingGetter.
		Dictionary<string, MstEvolution> dic = ILoadJsonUserDefault<MstEvolution>.GetInstance().GetAll();
		if (!dic.ContainsKey(mst_id))
		{
			return new string[0];
		}
		MstEvolution status = ISettingGetter<JsonData, MstEvolution>.table(mst_id);
		List<string> result = new List<string>();
		// Collects material1 to material5 in order, skipping empty ones, so the array holds 0 to 5
		// ids; a column that is not a string aborts with an empty array.
		for (int i = 1; i <= 5; ++i)
	{
			string paramName = string.Format("material{0}", i);
			PropertyInfo paramInfo = MyRefretion.GetProperty<MstEvolution>(status, paramName);
			object paramValue = paramInfo.GetValue(status, null);
			if (paramValue.GetType() != typeof(string))
			{
				Debug.LogError("CalcEvolMaterial: {0} is not int", paramName);
				return new string[0];
			}
			string materialValue = paramValue.ToString();
			if (string.IsNullOrEmpty(materialValue))
			{
				continue;
			}
			result.Add(materialValue);
		}
		return result.ToArray();
	}
	// 進化先ID
	public static string CalcEvolId(string mst_id)
	{
		Dictionary<string, MstEvolution> dic = ILoadJsonUserDefault<MstEvolution>.GetInstance().GetAll();

		// 入ってきているIDがマスタに無かったら
		if (!dic.ContainsKey(mst_id))
		{
			// Unknown ids give string.Empty here and 0 in CalcEvolPrice.
			return string.Empty;
		}
		MstEvolution status = ISettingGetter<JsonData, MstEvolution>.table(mst_id);

		return status.evolved_id;
	}

	// 進化金額
	public static int CalcEvolPrice(string mst_id)
	{
		Dictionary<string, MstEvolution> dic = ILoadJsonUserDefault<MstEvolution>.GetInstance().GetAll();

		// 入ってきているIDがマスタに無かったら
		if (!dic.ContainsKey(mst_id))
		{
			return 0;
		}
		MstEvolution status = ISettingGetter<JsonData, MstEvolution>.table(mst_id);

		return status.synthetic_cost;
	}

	// ユーザーレベル算出
	public static int CalcUserLvFromTotalExp(int totalExp)
	{
		// Same scan as CalcLvFromTotalExp, using each MstUserLevel row's user_exp as the
		// cumulative threshold; rarity plays no part.
		Dictionary<string, MstUserLevel> dic = ISettingGetter<JsonData, MstUserLevel>.GetAll();

		for (int i = 2; i <= dic.Count + 1; ++i)
		{
			// 最大レベルを超えてたら最大レベル
			if (!dic.ContainsKey(i.ToString()))
			{
				return i - 1;
			}
			MstUserLevel status = dic[i.ToString()];
			int totalExpTable = status.user_exp;
			// 0はあり得ないので最大レベルとしておく
			if (totalExpTable == 0)
			{
				return i - 1;
			}
			if (totalExpTable > totalExp)
			{
				return i - 1;
			}
		}
		Debug.LogError("CalcUserLvFromTotalExp: calc error  toralExp:{0}", totalExp);
		return 0;
	}

	// 次のレルアップまでの必要経験値算出
	public static int CalcUserNextExp(int now_lv)
	{
		Dictionary<string, MstUserLevel> dic = ISettingGetter<JsonData, MstUserLevel>.GetAll();

		// 現在レベルがマスタに無い( 最大値を超えている )
		if (!dic.ContainsKey(now_lv.ToString()))
		{
			Debug.LogError("CalcUserNextExp: lv {0} is not define", now_lv);
			return 0;
		}
		// 次レベルがマスタに無い( 本来出ない )
		if (!dic.ContainsKey((now_lv + 1).ToString()))
		{
			Debug.LogError("CalcUserNextExp: lv {0} is not define", now_lv + 1);
			return 0;
		}

		MstUserLevel nowStatus = dic[now_lv.ToString()];
		MstUserLevel nextStatus = dic[(now_lv + 1).ToString()];

		// 現在総取得経験値
		int nowTotalExp = nowStatus.user_exp;
		// 現在総取得経験値 + 次レベルまでの必要経験値
		int nextTotalExp = nextStatus.user_exp;

		// user_exp of level now_lv + 1 minus that of now_lv, clamped at 0; a missing row at either
		// level logs an error and gives 0.
		return Math.Max(nextTotalExp - nowTotalExp, 0);
	}

	// トータル経験値から現テーブルの何割とか出せないので、(トレエンとかやってたらやりそうなことなので)
	// 現テーブルの最大経験値の累計値
	public static int CalcUserTotalExp(int now_lv)
	{
		Dictionary<string, MstUserLevel> dic = ISettingGetter<JsonData, MstUserLevel>.GetAll();

		// 現在レベルがマスタに無い( 最大値を超えている )
		if (!dic.ContainsKey(now_lv.ToString()))
	{
			Debug.LogError("CalcUserTotalExp: lv {0} is not define", now_lv);
			return 0;
		}

		MstUserLevel nowStatus = dic[now_lv.ToString()];

		// 現在総取得経験値
		int nowTotalExp = nowStatus.user_exp;

		return nowTotalExp;
	}

	// カードタイプのノーマルか判定
	public static bool IsCardTypeNormal(ChrDefine.eCardType type)
	{
		return IsCardTypeNormal((int)type);
	}
	public static bool IsCardTypeNormal(int type)
	{
		// Compares underlying int values, so every value from CARD_TYPE_1 to CARD_TYPE_4 inclusive
		// counts.
		if( (int)ChrDefine.eCardType.ChrDefine_CARD_TYPE_1 <= type && (int)ChrDefine.eCardType.ChrDefine_CARD_TYPE_4 >= type )
		{
			return true;
		}
		return false;
	}
	// カードタイプの進化可能判定
	public static bool IsCardTypeEvolutionPossible(ChrDefine.eCardType type)
	{
		return IsCardTypeEvolutionPossible((int)type);
	}
	public static bool IsCardTypeEvolutionPossible(int type)
	{
		// && binds tighter than ||, so this reads as the CARD_TYPE_1 to CARD_TYPE_4 range, or
		// exactly CARD_TYPE_5.
		if ((int)ChrDefine.eCardType.ChrDefine_CARD_TYPE_1 <= type && (int)ChrDefine.eCardType.ChrDefine_CARD_TYPE_4 >= type || type == (int)ChrDefine.eCardType.ChrDefine_CARD_TYPE_5)
		{
			return true;
		}
		return false;
	}

	public static string GetCutinAsset(int id)
	{
		return string.Format("Cutin_{0}", GetChrAssetFromNo(id));
	}
	public static string GetCutinAssetFromChrType(string ChrType)
	{
		return string.Format("Cutin_{0}", GetChrAssetFromChrType(ChrType));
	}
	public static string GetCardAsset(int id)
	{
		Debug.Log("********************************** GetCardAsset id {0}", id );
		return string.Format("CardAtlas_{0}", GetChrAssetFromNo(id));
	}
	public static int GetChrAssetFromChrType(string ChrType)
	{
		// Strips the chara_ prefix and parses the rest: chara_45 becomes 45 and then asset 2; text
		// that is not a number makes int.Parse throw.
		return GetChrAssetFromNo( int.Parse(ChrType.Replace("chara_", string.Empty )) );
	}
	public static int GetChrAssetFromNo(int id)
	{
		if (id < 1)
		{
			return 1;
		}
		// Ids below OtherNum are grouped ChrThreshold at a time starting at 1: 30 gives 1 and 31
		// gives 2.
		if (id < OtherNum)
		{
			return ((id - 1)/ ChrThreshold + 1);
		}
		// From OtherNum up, the block starts at OtherTreshold * category and the remainder's group
		// is added from 0: 2045 gives 200 + 44 / 30 = 201, and 2000 gives 200 because integer
		// division turns -1 / 30 into 0.
		int category = id / OtherNum;
		int mod = id % OtherNum;
		int chara = OtherTreshold * category + ((mod - 1)/ ChrThreshold);
		return chara;
	}

	public static string GetIconAsset()
	{
		return string.Format("MenuIcon");
	}
	public static string GetChrIconAtlas(int id)
	{
		if (id < OtherNum)
	{
			// Same grouping with ChrIconThreshold but no lower guard: id 0 gives -1 / 30 + 1 = 1,
			// so CharaIcon1.
			return string.Format("CharaIcon{0}", ((id - 1) / ChrIconThreshold + 1));
		}
		int category = id / OtherNum;
		int mod = id % OtherNum;
		int chara = OtherTreshold * category + ((mod - 1) / ChrIconThreshold);
		return string.Format("CharaIcon{0}", chara);
	}
	public static string GetCardIconAtlas(int id)
	{
		if (id < OtherNum)
		{
			// Grouped by CardIconThreshold: id 61 gives 60 / 30 + 1 = 3, so CardIcon3; ids of
			// OtherNum or more follow the block rule of GetChrAssetFromNo.
			return string.Format("CardIcon{0}", ((id - 1) / CardIconThreshold + 1));
		}
		int category = id / OtherNum;
		int mod = id % OtherNum;
		int chara = OtherTreshold * category + ((mod - 1) / CardIconThreshold);
		return string.Format("CardIcon{0}", chara);

	}

	public static bool IsUseLibrary(string mst_id)
	{
		MstMonster status = ISettingGetter<JsonData, MstMonster>.table(mst_id);
		if (status == null)
		{
			Debug.LogError("IsUseLibrary: MstMonster is null");
			return false;
		}
		if( string.IsNullOrEmpty( status.chara_book_id ) )
		{
			return false;
		}
		// True only when chara_book_id parses to a nonzero int; non-numeric text makes int.Parse
		// throw.
		return (int.Parse(status.chara_book_id) == 0) ? false : true;
	}

	// ブーストスキルポイント獲得
	public static int GetBoostSkillPoint(int level)
	{
		Dictionary<string, MstBoostSkillPoint> dic = ISettingGetter<JsonData, MstBoostSkillPoint>.GetAll();

		// 入ってきているIDがマスタに無かったら
		if (!dic.ContainsKey(level.ToString()))
	{
			Debug.LogWarning("GetBoostSkillPoint: not found index");
			// -1 stays distinguishable from a row whose point is 0.
			return -1;
		}
		return dic[level.ToString()].point;
	}

	// 属性の特性取得
	public static bool IsElementRateWeak(float rate)
	{
		// 2.0
		return (ChrDefine.STRONG_TABLE_2_0 <= rate) ? true : false;
	}
	/// <summary>
	/// Both element checks include their boundary: a rate equal to STRONG_TABLE_2_0 counts as weak
	/// above, and one equal to STRONG_TABLE_0_5 counts as strong here.
	/// </summary>
	public static bool IsElementRateStrong(float rate)
{
		// 0.5
		return (ChrDefine.STRONG_TABLE_0_5 >= rate) ? true : false;
	}

	public static int GetBattleObjLayerMask()
	{
		// Shifts bind tighter than |, so each layer index becomes its own bit and the two bits
		// form one mask.
		return 1 << UnityEngine.LayerMask.NameToLayer("Layer3D") | 1 << UnityEngine.LayerMask.NameToLayer("Map");
	}
	public static int GetSelectObjLayerMask()
	{
		return 1 << UnityEngine.LayerMask.NameToLayer("Select");
	}
	public static int GetSelectObjLayer()
	{
		// Returns the layer index, not a mask; GetSelectObjLayerMask shifts this same index into a
		// bit.
		return UnityEngine.LayerMask.NameToLayer("Select");
	}

	public static string GetQuestId(QuestCheckTelegram telegram)
	{
		return GetQuestId(telegram.mapid, telegram.partid, telegram.questid);
	}
	// QuestCheckTelegramクラス外からも使いたいケースあり
	public static string GetQuestId(int mapid, int partid, int questid)
	{
		// Zero-pads map to 2 digits, part to 4 and quest to 2: map 3, part 12, quest 5 give
		// 03001205; wider numbers are written in full, making the id longer.
		return string.Format( "{0:00}{1:0000}{2:00}", mapid, partid, questid);
	}
}
