/*
 * Holds one battle character's data: stats, element, skill parameters, enemy special-skill
 * triggers, treasure, gimmick data and facing. Ten enemy skill slots are filled in the constructor
 * and five boost slots in the initializer, so both arrays start without null entries. Skill
 * readiness is a countdown, which UseSPSkillCheck resets to the maximum when it succeeds.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// バトルのキャラクター（プレイヤー・敵・ギミック）
/// パラメータは LPDAppPlayer / LPDAppEnemy / LPDAppGimmick が設定データから入れる
/// </summary>
public class AppCharacter : MonoBehaviour
{
	/// <summary>
	/// Sets the length of mEnemySPSkill and the constructor's fill loop.
	/// </summary>
	public const int EnemySPSkillTrgMAX = 10;	// ボスSPスキルの最大数
	/// <summary>
	/// mBoostSkillParam's initializer lists its five entries by hand rather than from this
	/// constant, so a change here needs matching edits there.
	/// </summary>
	public const int BoostSkillMAX = 5;

	/// <summary>
	/// Plain data holders filled from the setting data. Their string lists start empty, not null.
	/// </summary>
	public class SPSkillParam
	{
		public string mSPSkillName, mSPSkillText;
		public ChrDefine.eSPSkill mSPSkill;
		public int mSPSkillKeepTurnMax, mSPSkillEffectLevel;
		public float mSPSkillValue01, mSPSkillValue02, mSPSkillValue03;
		public ChrDefine.eElement mSPSkillElement;
		public List<string> mSPSkillString = new List<string>();
	}
	public class PassiveSkillParam
	{
		public string mPassiveSkillName, mPassiveSkillText;
		public ChrDefine.ePassiveSkill mPassiveSkill;
		public float mPassiveSkillValue01, mPassiveSkillValue02, mPassiveSkillValue03;
		public float mPassiveSkillHp, mPassiveSkillAtk, mPassiveSkillFriend;
		public ChrDefine.eElement mPassiveSkillElement;
		public List<string> mPassiveSkillString = new List<string>();
	}
	public class BoostSkillPrm
	{
		public string mName, mText;
		public ChrDefine.eBoostSkill mType;
		public float mValue01, mValue02, mValue03;
		public List<string> mString = new List<string>();
	}
	public class EnemySPSkillPrm
	{
		public string mName, mExplain;
		public ChrDefine.eEnemySPSkillTrg mTrigger;
		public int mCount, mKeepTurnMax, mEffectLv, mInvoke;
		public float mTrgValue01, mTrgValue02, mPrmValue01, mPrmValue02, mDisableValue01, mDisableValue02;
		public ChrDefine.eEnemySPSkillType mType;
		public ChrDefine.eSkillRange mRangeType;
		public ChrDefine.eSkillSize mSize;
		public ChrDefine.eElement mElement;
		public ChrDefine.eCardType mCardType;
		public ChrDefine.eEnemySPSkillDisableTrg mDisableTrg;
	}
	public class GimmickPrm
	{
		public int mCount;	// 破壊までの回数
		public GimmickSkillSetting mSkill;
	}

	// 基本パラメータ
	public int Attack, AttackOrigin, mAttackInit, Defence, DefenceOrigin;
	public int AddAttack, AddSpeed, AddRecovery;
	public float BonusAttackRate;
	public float mAccel, mAccelSecond, mSpeedMax, mSpeedMaxCoefficient;
	public float mFatigueMax, mFatigueMaxSecond, mPushPower, mPushCoefficient;

	public ChrDefine.eSex mSex;
	public string mChrName;
	public string ChrType;
	public int mLevel, mRare, InventryId, mPersonalId, mBoostLevel;
	public ChrDefine.eElement Element;
	public ChrDefine.ePersonality mPersonality;
	public ChrDefine.eCardType mCardType;

	// スキル
	public SPSkillParam SPSkillPrm = new SPSkillParam();
	public PassiveSkillParam PassiveSkillPrm = new PassiveSkillParam();
	/// <summary>
	/// Five separate instances, one per boost slot, so no two slots share an object.
	/// </summary>
	public BoostSkillPrm[] mBoostSkillParam = { new BoostSkillPrm(), new BoostSkillPrm(), new BoostSkillPrm(), new BoostSkillPrm(), new BoostSkillPrm() };
	public int mUseSPSkillCountMax, mUseSPSkillRaidGauge;
	public int mUseSPSkillCount;	// スキル溜まりまでの残りターン
	/// <summary>
	/// Set by ReqForcePlaySkill and cleared by the next UseSPSkillCheck, whether or not the count
	/// had reached zero.
	/// </summary>
	bool mReqForceSkill;

	// 敵
	public ChrDefine.eEnemyType mEnemyType;
	public ChrDefine.eEnemySubType mEnemySubType;
	public int mAtkTurnFirst, mAtkTurnMax;
	/// <summary>
	/// The slots are created in the constructor, not here.
	/// </summary>
	public EnemySPSkillPrm[] mEnemySPSkill = new EnemySPSkillPrm[EnemySPSkillTrgMAX];
	public int mEnemySPSkillTriggerCount;

	// お宝
	public ChrDefine.eTreasure mTreasureKind;
	public float mTreasureAttack, mTreasureAccel, mTreasureFatigueMax;
	public int mTreasureMoney;

	// ギミック
	public MstGimmick mMstGimmick;
	public GimmickPrm mGimmickPrm;

	/// <summary>
	/// Faces forward until SetDir is called.
	/// </summary>
	Vector3 mDir = Vector3.forward;

	/// <summary>
	/// Only allocates plain objects, so it is safe for Unity to run this when it creates the
	/// component.
	/// </summary>
	public AppCharacter()
	{
		for (int i = 0; i < EnemySPSkillTrgMAX; i++) { mEnemySPSkill[i] = new EnemySPSkillPrm(); }
	}

	/// <summary>
	/// Only the BOSS type counts. Every other enemy type, and players, give false.
	/// </summary>
	public bool IsBoss { get { return mEnemyType == ChrDefine.eEnemyType.BOSS; } }

	public void SetDir(Vector3 dir) { mDir = dir; }
	public Vector3 GetDir() { return mDir; }

	/// 溜まっていなくてもスキルを使わせる（協力プレイで相手が使ったとき）
	public void ReqForcePlaySkill() { mReqForceSkill = true; }

	/// スキルが使えれば使って true
	public bool UseSPSkillCheck()
	{
		// For example, with a count of 2 and no forced request, this returns false and changes
		// nothing. With a count of 0 or a forced request, it returns true and resets the count to
		// mUseSPSkillCountMax.
		if (!mReqForceSkill && mUseSPSkillCount > 0) { return false; }
		mReqForceSkill = false;
		mUseSPSkillCount = mUseSPSkillCountMax;
		Debug.Log("AppCharacter: SP skill {0} ({1})", SPSkillPrm.mSPSkillName, mChrName);
		return true;
	}
}
