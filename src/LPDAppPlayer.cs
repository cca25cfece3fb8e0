/*
 * Builds a player character. In the first tutorial stage, the tutorial's chosen character id
 * selects one of three fixed player settings. Otherwise the settings are looked up by element
 * name. preAction copies the chosen settings onto the element. PostAction destroys the object and
 * returns, before any base work, when no settings match. Otherwise it fills AppCharacter stats,
 * special, leader and boost skills and treasure values from the settings and master data, and adds
 * the character to the player list.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class LPDAppPlayer : LPDAppCharacter
{
	public LPDAppPlayer() : base()
	{
	}
	
	public override void preAction()
	{
		base.preAction();
		
		if(LocationEntityBase<Quest>.getInstance().IsFirstTutorialStage())
		{
			// In the tutorial the element name only has to be non-null; the tutorial key is used
			// in its place.
			if(element.name != null)	// プレイヤーの名前を所持している
			{
				Dictionary<string, PlayerSetting> playerSettings = ILoadJsonUserDefault<PlayerSetting>.GetInstance().GetAll();
				string t_player = string.Empty;
				
				// 21, 31 and 41 map to players 01 to 03, and any other id falls back to
				// TutorialPlayer01; PostAction repeats this mapping, and the two must agree.
				switch (Account.getTutorial.DecideCharID)
				{
				case 21:
					t_player = "TutorialPlayer01";
					break;
				case 31:
					t_player = "TutorialPlayer02";
					break;
				case 41:
					t_player = "TutorialPlayer03";
					break;
				default:
					t_player = "TutorialPlayer01";
					break;
				}
				
				if (playerSettings.ContainsKey(t_player))
				{
					// The resource is overwritten after the copy, so the character type replaces
					// any resource the copy brought in.
					MyRefretion.convertRefrection<UriElement, PlayerSetting>(ref element, playerSettings[t_player]);
					element.resource = playerSettings[t_player].chrType;
					Debug.Log("======================== LPDAppPlayer bundle:{0}, resource:{1}", element.assetbundle, element.resource);
				}
			}
		}
		else
		{
			if(element.name != null)	// プレイヤーの名前を所持している
			{
				Dictionary<string, PlayerSetting> playerSettings = ILoadJsonUserDefault<PlayerSetting>.GetInstance().GetAll();
				
				// A name with no settings leaves the element unchanged, and PostAction will then
				// destroy the object.
				if (playerSettings.ContainsKey(element.name))
				{
			        MyRefretion.convertRefrection<UriElement, PlayerSetting>(ref element, playerSettings[element.name]);
			        element.resource = playerSettings[element.name].chrType;
			        Debug.Log("======================== LPDAppPlayer bundle:{0}, resource:{1}", element.assetbundle, element.resource);
				}
			}
		}
	}
	
	public override void PostAction()
	{
		// The key chosen in preAction is not stored, so PostAction derives it again from the same
		// inputs.
		Dictionary<string, PlayerSetting> playerSettings = ILoadJsonUserDefault<PlayerSetting>.GetInstance().GetAll();
		string loadname = element.name;
		
		if (LocationEntityBase<Quest>.getInstance().IsFirstTutorialStage())
		{
			// Same id-to-key mapping as preAction, fallback included.
			switch (Account.getTutorial.DecideCharID)
			{
			case 21:
				loadname = "TutorialPlayer01";
				break;
			case 31:
				loadname = "TutorialPlayer02";
				break;
			case 41:
				loadname = "TutorialPlayer03";
				break;
			default:
				loadname = "TutorialPlayer01";
				break;
			}
		}
		
		// Destroys the object before base.PostAction, so an unknown player gets no tag, no stats
		// and no entry in the player list.
		if (loadname == null || ! playerSettings.ContainsKey(loadname))
		{
			Object.Destroy(newpref);
			return;
		}
		
		// Base work runs only once the settings are known to exist.
		base.PostAction();

		newpref.tag = "Players";
		
		AppCharacter ap = newpref.GetComponent<AppCharacter>();

		if (playerSettings.ContainsKey(loadname))
		{
			int charaId = int.Parse(playerSettings[loadname].chrType.Replace("chara_", string.Empty));
		
			var mstDat = ISettingGetter<JsonData, MstMonster>.GetAll();
			// The master table must contain this key: for "chara_007" the key is "7". Otherwise
			// the indexer throws KeyNotFoundException, and AddPlList1 is never reached.
			MstMonster mstMonsterDat = mstDat[charaId.ToString()];
			// ここから特化部分

			ap.Attack = playerSettings[loadname].attack;
			// Attack is seeded into current, original and initial values, and defence into current
			// and original values, all from the settings.
			ap.AttackOrigin = playerSettings[loadname].attack;
			ap.mAttackInit = playerSettings[loadname].attack;
			ap.Defence = playerSettings[loadname].defence;
			ap.DefenceOrigin = playerSettings[loadname].defence;
			ap.mAccel = playerSettings[loadname].accel;
			ap.mAccelSecond = playerSettings[loadname].accelSecond;
			ap.mSpeedMax = playerSettings[loadname].speedMax;
			ap.mSpeedMaxCoefficient = playerSettings[loadname].speedMaxCoefficient;
			ap.mFatigueMax = playerSettings[loadname].fatigueMax;
			ap.mFatigueMaxSecond = playerSettings[loadname].fatigueMaxSecond;
			ap.mPushPower = playerSettings[loadname].pushPower;
			ap.mPushCoefficient = playerSettings[loadname].pushCoefficient;

			// The add-on attack, speed and recovery values come from the player settings.
			ap.AddAttack = playerSettings[loadname].addAttack;
			ap.AddSpeed = playerSettings[loadname].addSpeed;
			ap.AddRecovery = playerSettings[loadname].addRecovery;
			
			ap.mSex						= (ChrDefine.eSex)System.Enum.Parse(typeof(ChrDefine.eSex), mstMonsterDat.sex_id);
			ap.mChrName					= mstMonsterDat.name;
			ap.mLevel					= playerSettings[loadname].level;						//	出力データに入れる
			ap.ChrType					= playerSettings[loadname].chrType;						//	出力データに入れる
			// ToObject converts the numeric master values for element, personality and card type
			// without checking that they are defined members.
			ap.Element					= (ChrDefine.eElement	)System.Enum.ToObject(typeof(ChrDefine.eElement	), mstMonsterDat.chara_element);						//	属性（マスタデータから取得に後変更）
			ap.mRare					= mstMonsterDat.chara_rare;							//	レアリティ（マスタデータから取得に後変更）
			ap.mPersonality				= (ChrDefine.ePersonality)System.Enum.ToObject(typeof(ChrDefine.ePersonality), mstMonsterDat.personality);					//	性格タイプ
			ap.mCardType				= (ChrDefine.eCardType	)System.Enum.ToObject(typeof(ChrDefine.eCardType	), mstMonsterDat.card_type);							//	付属スキル種別
			ap.InventryId				= charaId;											//
			// mBoostLevel also bounds how many boost skill slots are loaded further down.
			ap.mBoostLevel				= playerSettings[loadname].boostLevel;				//	ブーストスキルレベル
			ap.BonusAttackRate			= playerSettings[loadname].bonusAttackRate;			//	ボーナスパワー増加率
			if (! string.IsNullOrEmpty (mstMonsterDat.personal_id))
			{
				// TryParse leaves mPersonalId at 0 when the id text is not numeric.
				int.TryParse(mstMonsterDat.personal_id, out ap.mPersonalId);
			}
			
			//	スペシャルスキル読み込み
			MemberSkillSetting div_data = LoadJsons_MemberSkillSetting.Get(mstMonsterDat.chara_sp_s_id);
			// A missing special-skill record leaves SPSkillPrm untouched. Inside, the three values
			// fall back to 0 on bad text, but the category, continuation, effect level and turn
			// count parse strictly and throw.
			if(div_data != null)
			{
				ap.SPSkillPrm.mSPSkillName		= div_data.sp_skill_name;
				ap.SPSkillPrm.mSPSkillText		= div_data.sp_skill_explain_text;
					
				ap.SPSkillPrm.mSPSkill			= (ChrDefine.eSPSkill)System.Enum.Parse(typeof(ChrDefine.eSPSkill), div_data.sp_skill_categoly);
				ap.SPSkillPrm.mSPSkillKeepTurnMax	= int.Parse(div_data.sp_skill_continuation);
				float.TryParse(div_data.sp_skill_value_1, out ap.SPSkillPrm.mSPSkillValue01);
				float.TryParse(div_data.sp_skill_value_2, out ap.SPSkillPrm.mSPSkillValue02);
				float.TryParse(div_data.sp_skill_value_3, out ap.SPSkillPrm.mSPSkillValue03);
				if (! string.IsNullOrEmpty (div_data.sp_skill_element))
				{
					ap.SPSkillPrm.mSPSkillElement	= (ChrDefine.eElement)System.Enum.Parse(typeof(ChrDefine.eElement), div_data.sp_skill_element);
				}
				if (! string.IsNullOrEmpty (div_data.sp_skill_string))
				{
					// Appends to the list rather than replacing it: "a,b" adds two entries.
					ap.SPSkillPrm.mSPSkillString.AddRange(div_data.sp_skill_string.Split(','));
				}
				ap.SPSkillPrm.mSPSkillEffectLevel	= int.Parse(div_data.effect_level);
				ap.mUseSPSkillCountMax			= int.Parse(div_data.sp_skill_turn);
				// The raid gauge keeps its prior value when the field is blank.
				if (! string.IsNullOrEmpty (div_data.sp_skill_raid_gauge))
				{
					ap.mUseSPSkillRaidGauge		= int.Parse(div_data.sp_skill_raid_gauge);
				}
			}

			//	リーダースキル読み込み
			LeaderSkillSetting div_data_leader = LoadJsons_LeaderSkillSetting.Get(mstMonsterDat.chara_leader_s_id);
			// Only the category parses strictly here; the six numeric leader values fall back to 0
			// on bad text.
			if(div_data_leader != null)
			{
				ap.PassiveSkillPrm.mPassiveSkillName	= div_data_leader.leader_skill_name;
				ap.PassiveSkillPrm.mPassiveSkillText	= div_data_leader.leader_skill_explain;
					
				ap.PassiveSkillPrm.mPassiveSkill	= (ChrDefine.ePassiveSkill)System.Enum.Parse(typeof(ChrDefine.ePassiveSkill), div_data_leader.leader_skill_categoly);
				float.TryParse(div_data_leader.leader_skill_value_1, out ap.PassiveSkillPrm.mPassiveSkillValue01);
				float.TryParse(div_data_leader.leader_skill_value_2, out ap.PassiveSkillPrm.mPassiveSkillValue02);
				float.TryParse(div_data_leader.leader_skill_value_3, out ap.PassiveSkillPrm.mPassiveSkillValue03);
				float.TryParse(div_data_leader.leader_skill_hp, out ap.PassiveSkillPrm.mPassiveSkillHp);
				float.TryParse(div_data_leader.leader_skill_atk, out ap.PassiveSkillPrm.mPassiveSkillAtk);
				float.TryParse(div_data_leader.leader_skill_friend, out ap.PassiveSkillPrm.mPassiveSkillFriend);
				if (! string.IsNullOrEmpty (div_data_leader.leader_skill_element))
				{
					// A blank element or string field leaves the existing passive skill value in
					// place.
					ap.PassiveSkillPrm.mPassiveSkillElement	= (ChrDefine.eElement)System.Enum.Parse(typeof(ChrDefine.eElement), div_data_leader.leader_skill_element);
				}
				if (! string.IsNullOrEmpty (div_data_leader.leader_skill_string))
				{
					ap.PassiveSkillPrm.mPassiveSkillString.AddRange(div_data_leader.leader_skill_string.Split(','));
				}
			}

			//	お宝パラメータ設定
			TreasureParamSetting param = LoadJsons_TreasureParamSetting.Get(ChrDefine.eTreasure.PLAYER_CAGE.ToString());
			// Players always use the PLAYER_CAGE treasure record, and mTreasureMoney is not set on
			// this path.
			if (param != null)
			{
				ap.mTreasureKind = ChrDefine.eTreasure.PLAYER_CAGE;
				ap.mTreasureAttack = float.Parse(param.attack);
				ap.mTreasureAccel = float.Parse(param.accel);
				ap.mTreasureFatigueMax = float.Parse(param.fatigue_max);
			}

			//	ブーストスキル読み込み
			BoostSkillSetting div_data_boost = LoadJsons_BoostSkillSetting.Get(ap.ChrType);
			// Boost skills are keyed by the character type string, e.g. "chara_007".
			if(div_data_boost != null)
			{
				// There are five slots, so an mBoostLevel above 5 makes lv_div[i] throw
				// IndexOutOfRangeException.
				string[] lv_div = {
					div_data_boost.boost_skill01, 
					div_data_boost.boost_skill02, 
					div_data_boost.boost_skill03, 
					div_data_boost.boost_skill04, 
					div_data_boost.boost_skill05 
				};
				
				// A level of 3 reads boost_skill01 to 03 into mBoostSkillParam[0] to [2]; an empty
				// slot leaves a gap at its own index instead of packing.
				for (int i = 0 ; i < ap.mBoostLevel ; i++)
				{
					if (! string.IsNullOrEmpty (lv_div [i]))
					{
						BoostSkillParam boost_param = LoadJsons_BoostSkillParam.Get(lv_div [i]);
						if (boost_param != null)
						{
							// A parameter record with an empty name leaves that slot unchanged.
							if (! string.IsNullOrEmpty (boost_param.boost_skill_name))
							{
								ap.mBoostSkillParam[i].mName = boost_param.boost_skill_name;
								ap.mBoostSkillParam[i].mText = boost_param.boost_skill_explain;
								// The category parses strictly and throws on an unknown name; the
								// three values fall back to 0 on bad text.
								ap.mBoostSkillParam[i].mType = (ChrDefine.eBoostSkill)System.Enum.Parse(typeof(ChrDefine.eBoostSkill), boost_param.boost_skill_categoly);
								float.TryParse(boost_param.boost_skill_value_1, out ap.mBoostSkillParam[i].mValue01);
								float.TryParse(boost_param.boost_skill_value_2, out ap.mBoostSkillParam[i].mValue02);
								float.TryParse(boost_param.boost_skill_value_3, out ap.mBoostSkillParam[i].mValue03);
								if (! string.IsNullOrEmpty (boost_param.boost_skill_string))
								{
									ap.mBoostSkillParam[i].mString.AddRange(boost_param.boost_skill_string.Split(','));
								}
							}
						}
					}
				}
			}
		}
		
		// Reached only when the settings exist and nothing above threw.
		SystemBase<BattleSystem>.Instance.AddPlList1(ap);
	}
};
