/*
 * Builds a gimmick object. preAction resolves the gimmick settings by element name, then the
 * master gimmick record by the settings' type, and copies that record onto the element. PostAction
 * tags the object, copies the master stats, break count and optional skill onto its AppCharacter,
 * and registers it with the battle system. A missing master record only logs an error, and the
 * gimmick is still registered.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class LPDAppGimmick : LPDAppCharacter
{
	public LPDAppGimmick() : base()
	{
	}
	
	public override void preAction()
	{
		base.preAction();
		
		// ギミック固有の処理
		Debug.Log("======================== LPDAppGimmick name:{0}", element.name);
		if(element.name != null)	// ギミックの名前を所持している
		{
			GimmickSetting gs = ILoadJsonUserDefault<GimmickSetting>.GetInstance().Get(element.name);
			if (gs != null)
			{
				var mstGmkData = ISettingGetter<JsonData, MstGimmick>.GetAll();
				// Master records are keyed by type rather than name, so several named gimmicks can
				// share one record.
				if (mstGmkData.ContainsKey(gs.type))
				{
					MstGimmick mstGimmickDat = mstGmkData[gs.type];
				
					// Here the master record, not the settings, is copied onto the element.
					MyRefretion.convertRefrection<UriElement, MstGimmick>(ref element, mstGimmickDat);
					Debug.Log("======================== LPDAppGimmick bundle:{0}, resource:{1}", element.assetbundle, element.resource);
				}
			}
		}
	}
	
	public override void PostAction()
	{
		base.PostAction();
		
		newpref.tag = "Gimmick";
		
		AppCharacter ap = newpref.GetComponent<AppCharacter>();
		
		GimmickSetting gimmickDat = ILoadJsonUserDefault<GimmickSetting>.GetInstance().Get(element.name);
		if (gimmickDat != null)
		{
			Dictionary<string, MstGimmick> mstDat = ISettingGetter<JsonData, MstGimmick>.GetAll();
			if (mstDat.ContainsKey(gimmickDat.type))
			{
				MstGimmick mstGimmickDat = mstDat[gimmickDat.type];

				// All stats come from the master record; the settings only supply the type used as
				// the key.
				ap.mChrName = mstGimmickDat.gmk_name;
				ap.Attack = mstGimmickDat.gmk_atk;
				ap.AttackOrigin = mstGimmickDat.gmk_atk;
				ap.mAttackInit = mstGimmickDat.gmk_atk;
				ap.Defence = mstGimmickDat.gmk_def;
				ap.DefenceOrigin = mstGimmickDat.gmk_def;
				ap.AddAttack = mstGimmickDat.add_attack;
				ap.AddSpeed = mstGimmickDat.add_speed;
				ap.AddRecovery = mstGimmickDat.add_recovery;
				ap.mAccel = mstGimmickDat.gmk_accel;
				ap.mAccelSecond = mstGimmickDat.gmk_accel_second;
				ap.mSpeedMax = mstGimmickDat.gmk_spdmax;
				ap.mSpeedMaxCoefficient = mstGimmickDat.gmk_spdmax_conf;
				ap.mFatigueMax = mstGimmickDat.gmk_fatigue;
				ap.mFatigueMaxSecond = mstGimmickDat.gmk_fatigue_second;
				ap.mPushPower = mstGimmickDat.gmk_power;
				ap.mPushCoefficient = mstGimmickDat.gmk_power_conf;
				
				ap.mMstGimmick = mstGimmickDat;

				// A new GimmickPrm is made each time, then given the break count from the master
				// record.
				ap.mGimmickPrm = new AppCharacter.GimmickPrm();
				ap.mGimmickPrm.mCount = mstGimmickDat.gmk_break_count;
				
				// A skill name that is missing from the skill table leaves mSkill unset, with no
				// error logged.
				if (! string.IsNullOrEmpty (mstGimmickDat.gmk_skill))
				{
					var mstGimmickSkill = ISettingGetter<JsonData, GimmickSkillSetting>.GetAll();
					if (mstGimmickSkill.ContainsKey(mstGimmickDat.gmk_skill))
					{
						ap.mGimmickPrm.mSkill = mstGimmickSkill[mstGimmickDat.gmk_skill];
					}
				}
			}
			else
			{
				Debug.LogError("MstGimmick not found {0}", gimmickDat.type);
			}
		}
		
		// Runs on every path, so a gimmick without settings or master data is registered with its
		// default stats.
		SystemBase<BattleSystem>.Instance.AddGimmickList(ap);
	}
};
