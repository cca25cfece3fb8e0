/*
 * Builds an enemy character in two phases. preAction looks up the enemy settings by element name,
 * copies them onto the element and points the resource at the character type. PostAction tags the
 * created object and fills its AppCharacter stats from those settings and the monster master
 * record. It then loads up to ten boss special skills and the treasure values, and registers the
 * enemy with the battle system. PostAction repeats the lookup by name, so both phases see the same
 * settings only while the element name is unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class LPDAppEnemy : LPDAppCharacter
{
	public LPDAppEnemy() : base()
	{
	}
	
	public override void preAction()
	{
		base.preAction();
		
		// 敵キャラ特化の処理
		if(element.name != null)	// 敵の名前を所持している
		{
			// When no settings match, the element stays as the base produced it; PostAction then
			// skips all stat setup but still registers the character.
			EnemySetting es = ILoadJsonUserDefault<EnemySetting>.GetInstance().Get(element.name);
			if (es != null)
			{
				MyRefretion.convertRefrection<UriElement, EnemySetting>(ref element, es);
				// Set after the copy, so any resource value the copy brought in is replaced by the
				// character type.
				element.resource = es.chrType;
				Debug.Log("======================== LPDAppEnemy bundle:{0}, resource:{1}", element.assetbundle, element.resource);
			}
		}
	}
	
	public override void PostAction()
	{
		base.PostAction();
		
		newpref.tag = "Enemys";
		
		// The created object must carry an AppCharacter; otherwise every assignment through ap
		// below throws.
		AppCharacter ap = newpref.GetComponent<AppCharacter>();
		
		EnemySetting enemyDat = ILoadJsonUserDefault<EnemySetting>.GetInstance().Get(element.name);
		if (enemyDat != null)
		{
			// chrType must be "chara_" followed by an integer: "chara_012" parses to 12, and the
			// master key becomes "12", so leading zeros never reach the lookup.
			int charaId = int.Parse(enemyDat.chrType.Replace("chara_", string.Empty));
		
			Dictionary<string, MstMonster> mstDat = ISettingGetter<JsonData, MstMonster>.GetAll();
			// On a missing master record, the object stays tagged but gets no stats, and the early
			// return skips the boss record and AddEmList.
			if (!mstDat.ContainsKey(charaId.ToString()))
			{
				Debug.LogError("MstMonster not found, id : {0}", charaId);
				return;
			}
			MstMonster mstMonsterDat = mstDat[charaId.ToString()];

			// ここから特化部分
			ap.Attack = enemyDat.attack;
			// Current, original and initial attack all start from the same value; defence likewise
			// gets a current and an original copy.
			ap.AttackOrigin = enemyDat.attack;
			ap.mAttackInit = enemyDat.attack;
			ap.Defence = enemyDat.defence;
			ap.DefenceOrigin = enemyDat.defence;
			
			ap.mAccel = enemyDat.accel;
			ap.mAccelSecond = enemyDat.accelSecond;
			ap.mSpeedMax = enemyDat.speedMax;
			ap.mSpeedMaxCoefficient = enemyDat.speedMaxCoefficient;
			ap.mFatigueMax = enemyDat.fatigueMax;
			ap.mFatigueMaxSecond = enemyDat.fatigueMaxSecond;
			ap.mPushPower = enemyDat.pushPower;
			ap.mPushCoefficient = enemyDat.pushCoefficient;

			// Enum.Parse throws if sex_id names no eSex member, which aborts the rest of the setup
			// and the registration.
			ap.mSex = (ChrDefine.eSex)System.Enum.Parse(typeof(ChrDefine.eSex), mstMonsterDat.sex_id);
			ap.mChrName = mstMonsterDat.name;
			if (! string.IsNullOrEmpty (mstMonsterDat.personal_id))
			{
				// TryParse leaves mPersonalId at 0 when the id text is not numeric.
				int.TryParse(mstMonsterDat.personal_id, out ap.mPersonalId);
			}
			ap.ChrType = enemyDat.chrType;					//	出力データに入れる
			ap.InventryId = charaId;							//
			// Blank type or subtype in the settings leaves the character's existing value in
			// place.
			if (! string.IsNullOrEmpty (enemyDat.appEnemyType))
			{
				ap.mEnemyType = (ChrDefine.eEnemyType)System.Enum.Parse(typeof(ChrDefine.eEnemyType), enemyDat.appEnemyType);			//	敵タイプ、フィールド以外得ない
			}
			if (! string.IsNullOrEmpty (enemyDat.appEnemySubType))
			{
				ap.mEnemySubType = (ChrDefine.eEnemySubType)System.Enum.Parse(typeof(ChrDefine.eEnemySubType), enemyDat.appEnemySubType);		//	敵サブタイプ、スペシャルのみ
			}
			// ToObject turns the numeric master value into the enum without checking that it is a
			// defined member.
			ap.Element = (ChrDefine.eElement)System.Enum.ToObject(typeof(ChrDefine.eElement), mstMonsterDat.chara_element);						//	属性（マスタデータから取得に後変更）
			ap.mRare = mstMonsterDat.chara_rare;							//	レアリティ（マスタデータから取得に後変更）
			
			ap.mAtkTurnFirst = enemyDat.atkTurnFirst;
			ap.mAtkTurnMax = enemyDat.atkTurnMax;

			// ボスSPスキルをロード
			string[] EnemySPSkillID = new string[AppCharacter.EnemySPSkillTrgMAX];
			// Slots follow enemySkill001 to 010 in order; EnemySPSkillTrgMAX must be at least 10,
			// or these writes go out of range.
			EnemySPSkillID[0] = enemyDat.enemySkill001;
			EnemySPSkillID[1] = enemyDat.enemySkill002;
			EnemySPSkillID[2] = enemyDat.enemySkill003;
			EnemySPSkillID[3] = enemyDat.enemySkill004;
			EnemySPSkillID[4] = enemyDat.enemySkill005;
			EnemySPSkillID[5] = enemyDat.enemySkill006;
			EnemySPSkillID[6] = enemyDat.enemySkill007;
			EnemySPSkillID[7] = enemyDat.enemySkill008;
			EnemySPSkillID[8] = enemyDat.enemySkill009;
			EnemySPSkillID[9] = enemyDat.enemySkill010;

			// Accepted skills are packed from index 0. If enemySkill001 and 003 are empty, 002
			// fills index 0 and 004 fills index 1.
			ap.mEnemySPSkillTriggerCount = 0;
			for(int exec_cnt = 0; exec_cnt < AppCharacter.EnemySPSkillTrgMAX; exec_cnt++)
			{
				// An empty id and the literal "none" both mark an unused slot.
				if(string.IsNullOrEmpty(EnemySPSkillID[exec_cnt]) || EnemySPSkillID[exec_cnt] == "none")
					continue;
				 
				EnemySPSkillSetting boss_skill_prm = LoadJsons_EnemySPSkillSetting.Get(EnemySPSkillID[exec_cnt]);
				// A record with an empty name is skipped and does not use up an index.
				if(string.IsNullOrEmpty(boss_skill_prm.boss_skill_name))
					continue;
				
				// パラメータセット
				int param_num = ap.mEnemySPSkillTriggerCount;
				// Each field is parsed strictly: a non-numeric count, value or turn, or an unknown
				// enum name, throws and stops the remaining skills and the battle registration.
				ap.mEnemySPSkill[param_num].mName = boss_skill_prm.boss_skill_name;
				ap.mEnemySPSkill[param_num].mExplain = boss_skill_prm.boss_skill_explain;
				ap.mEnemySPSkill[param_num].mTrigger = (ChrDefine.eEnemySPSkillTrg)System.Enum.Parse(typeof(ChrDefine.eEnemySPSkillTrg), boss_skill_prm.boss_skill_trigger );
				ap.mEnemySPSkill[param_num].mCount = int.Parse(boss_skill_prm.boss_skill_count);
				ap.mEnemySPSkill[param_num].mTrgValue01 = float.Parse(boss_skill_prm.boss_skill_trg_value01);
				ap.mEnemySPSkill[param_num].mTrgValue02 = float.Parse(boss_skill_prm.boss_skill_trg_value02);
				ap.mEnemySPSkill[param_num].mType = (ChrDefine.eEnemySPSkillType)System.Enum.Parse(typeof(ChrDefine.eEnemySPSkillType), boss_skill_prm.boss_skill_type);
				ap.mEnemySPSkill[param_num].mPrmValue01 = float.Parse(boss_skill_prm.boss_skill_prm_value01);
				ap.mEnemySPSkill[param_num].mPrmValue02 = float.Parse(boss_skill_prm.boss_skill_prm_value02);
				ap.mEnemySPSkill[param_num].mKeepTurnMax = int.Parse(boss_skill_prm.boss_skill_turn);
				ap.mEnemySPSkill[param_num].mRangeType = (ChrDefine.eSkillRange)System.Enum.Parse(typeof(ChrDefine.eSkillRange), boss_skill_prm.boss_skill_range_type);
				ap.mEnemySPSkill[param_num].mSize = (ChrDefine.eSkillSize)System.Enum.Parse(typeof(ChrDefine.eSkillSize), boss_skill_prm.boss_skill_size);
				ap.mEnemySPSkill[param_num].mEffectLv = int.Parse(boss_skill_prm.boss_skill_effect_lv);
				ap.mEnemySPSkill[param_num].mElement = (ChrDefine.eElement)System.Enum.Parse(typeof(ChrDefine.eElement), boss_skill_prm.boss_skill_element);
				// Card type is the one optional skill field; when it is blank, the slot keeps the
				// card type it already held.
				if (! string.IsNullOrEmpty (boss_skill_prm.boss_skill_cardtype))
				{
					ap.mEnemySPSkill[param_num].mCardType = (ChrDefine.eCardType)System.Enum.Parse(typeof(ChrDefine.eCardType), boss_skill_prm.boss_skill_cardtype);
				}
				ap.mEnemySPSkill[param_num].mDisableTrg = (ChrDefine.eEnemySPSkillDisableTrg)System.Enum.Parse(typeof(ChrDefine.eEnemySPSkillDisableTrg), boss_skill_prm.boss_skill_disable_trg);
				ap.mEnemySPSkill[param_num].mDisableValue01 = float.Parse(boss_skill_prm.boss_skill_disable_value01);
				ap.mEnemySPSkill[param_num].mDisableValue02 = float.Parse(boss_skill_prm.boss_skill_disable_value02);
				ap.mEnemySPSkill[param_num].mInvoke = int.Parse(boss_skill_prm.boss_skill_invoke);

				// Incremented only after every field is written, so entries 0 to count-1 are the
				// filled ones.
				ap.mEnemySPSkillTriggerCount++;
			}
			
			
			// お宝パラメータ設定
			TreasureParamSetting param = LoadJsons_TreasureParamSetting.Get(enemyDat.treasureKindID);
			// Treasure values apply only when treasureKindID names a parameter record; that id
			// must then also parse as an eTreasure name.
			if (param != null)
			{
				ap.mTreasureKind = (ChrDefine.eTreasure)System.Enum.Parse(typeof(ChrDefine.eTreasure), enemyDat.treasureKindID);
				ap.mTreasureAttack = float.Parse(param.attack);
				ap.mTreasureAccel = float.Parse(param.accel);
				ap.mTreasureFatigueMax = float.Parse(param.fatigue_max);
				// Money comes from the enemy settings, while attack, accel and fatigue come from
				// the shared treasure record.
				ap.mTreasureMoney = enemyDat.treasureMoney;
			}
		}
		
		// ボスの場合、撃破時間データの読み込みが必要
		if(ap.IsBoss)
		{
			// Also runs when no enemy settings were found, in which case mChrName is whatever the
			// AppCharacter already held.
			BattleRec.SaveRecBossData(ap.mChrName);
		}
		
		// Reached on every path except the missing-master return, including when no enemy settings
		// exist.
		SystemBase<BattleSystem>.Instance.AddEmList(ap);
	}
};
