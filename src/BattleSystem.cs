// Stand-in for the game's battle (BattleSystem: physics, turns, enemies), which is not in this code.
// It holds only the members the code calls: no damage, physics or skills. Each shot defeats one enemy
// (the first the field holds, which leaves the field) and the turn passes to the next living player
// (in coop, the partner: WSCoopBattle.startInput lets the owner shoot and the other side replay its
// launch). When no enemy is left the battle is won and hands over to the result (LLState_QuestResult)
// as the game's battle would.
using UnityEngine;
using System.Collections.Generic;

public class BattleSystem : SystemBase<BattleSystem>
{
	// ゲームの大まかな流れ
	public enum eGSTEP { INIT, MAIN, STAGE_CLEAR, NEXT_BLOCK, CONTINUE_WAIT, GAME_OVER, RESULT, END }
	// メインステップ
	public enum eMSTEP { PLAYER_TURN, INPUT_WAIT, PLAYER_ATTACK, TURN_END, BREAKSHOT_DEMO_WAIT }
	public enum eBreakShotDemoWait { NONE, WAIT, END }

	public const int BREAKSHOT_GAUGE_MAX = 100;

	public List<AppCharacter> PlList1 = new List<AppCharacter>();
	public List<AppCharacter> AlivePlList1 = new List<AppCharacter>();
	public List<AppCharacter> EmList = new List<AppCharacter>();
	public List<AppCharacter> GimmickList = new List<AppCharacter>();
	public int mPlChr1Index;	// 行動中のプレイヤー（AlivePlList1 の位置）

	public Vector3 DragDir { get; set; }
	public int MouseButtonInfo { get; set; }	// 押しているボタン
	public bool IsForceSkillSeal { get; set; }
	public eGSTEP GameStep { get; private set; }
	public bool IsClear { get; private set; }
	public int GetMoney { get; private set; }	// 倒した敵のお宝のお金
	public eMSTEP MainStep { get; private set; }
	public eMSTEP OrderMainStep { set { mOrderMainStep = value; mIsOrderMainStep = true; } }

	eMSTEP mOrderMainStep;
	bool mIsOrderMainStep, mPause;
	eGSTEP mSyncStep = eGSTEP.INIT;	// 協力プレイで相手に送ったステップ
	int mBreakShotGauge;
	int mFrameFlags, mConditionFrameFlags;	// ターン中のフラグ

	public void AddPlList1(AppCharacter chr) { PlList1.Add(chr); AlivePlList1.Add(chr); chr.mUseSPSkillCount = chr.mUseSPSkillCountMax; }
	public void AddEmList(AppCharacter chr) { EmList.Add(chr); }
	public void AddGimmickList(AppCharacter chr) { GimmickList.Add(chr); }

	public void ReqPause(bool pause) { mPause = pause; }
	public bool IsBreakShotGaugeMax() { return mBreakShotGauge >= BREAKSHOT_GAUGE_MAX; }
	public void BClearFClr() { mFrameFlags = 0; }
	public void BClearConditionFClr() { mConditionFrameFlags = 0; }

	/// 照準（ナビライン）の向き
	public void UpdateNaviLines(Vector3 dir, bool force)
	{
		DragDir = dir;
	}

	/// 行動中のキャラを今の向きで打ち出す
	public void CurrentChrForceShoot()
	{
		if (GameStep != eGSTEP.MAIN || MainStep != eMSTEP.INPUT_WAIT || AlivePlList1.Count == 0) { return; }
		AlivePlList1[mPlChr1Index].SetDir(DragDir);
		MainStep = eMSTEP.PLAYER_ATTACK;
		// 協力プレイ: 自分の番の発射を相手へ（相手はこれを受けて同じキャラを打ち出す）
		if (Coop != null && Coop.mIsMyTurn) { Coop.sendLaunch(DragDir); }
	}

	/// 協力プレイ中（Quest.matchingflg の間）の同期。一人プレイなら null
	WSCoopBattle Coop
	{
		get { Quest q = Quest.getInstance(); return q != null && q.matchingflg ? SystemBase<WSCoopBattle>.Instance : null; }
	}

	/// 協力プレイなら、通信が始まって二人とも step に着くまで待つ
	bool SyncStep(eGSTEP step)
	{
		Quest q = Quest.getInstance();
		if (q == null || !q.matchingflg) { return true; }
		if (Coop == null || WSMatchingBattleUI.playerType == WSMatchingBattleUI.PlayerType.None) { return false; }
		if (mSyncStep != step) { mSyncStep = step; Coop.sendGameStep(step, true, false); }
		return Coop.syncCheckStep(WSCoopBattle.SyncStepType.GAME_STEP, (int)step);
	}

	void Update()
	{
		if (mPause) { return; }
		if (mIsOrderMainStep) { MainStep = mOrderMainStep; mIsOrderMainStep = false; }
		switch (GameStep)
		{
		case eGSTEP.INIT:
			// フィールド（プレイヤー・敵）を読み終えてから最初のターン
			Quest field = Quest.getInstance();
			if (AlivePlList1.Count > 0 && (field == null || field.isProgressFinish) && SyncStep(eGSTEP.MAIN)) {
				GameStep = eGSTEP.MAIN; MainStep = eMSTEP.PLAYER_TURN;
			}
			break;
		case eGSTEP.MAIN:
			switch (MainStep)
			{
			case eMSTEP.PLAYER_TURN:
				// 行動するキャラの番: 協力プレイなら自分のキャラは操作、相手のキャラは相手の発射を待つ
				MainStep = eMSTEP.INPUT_WAIT;
				if (Coop != null) { Coop.startInput(); }
				break;
			case eMSTEP.PLAYER_ATTACK:
				if (Coop != null) { Coop.forceInputEnd(); }
				// 打ち出したキャラがフィールドの最初の敵を倒す
				if (EmList.Count > 0) {
					AppCharacter em = EmList[0];
					Debug.Log("BattleSystem: {0} defeats {1}", AlivePlList1[mPlChr1Index].mChrName, em.mChrName);
					GetMoney += em.mTreasureMoney;
					EmList.RemoveAt(0);
					em.gameObject.SetActive(false);
				}
				mBreakShotGauge = BREAKSHOT_GAUGE_MAX;
				MainStep = eMSTEP.TURN_END;
				break;
			case eMSTEP.TURN_END:
				// 敵がいなければクリア、いれば次のキャラの番
				if (EmList.Count == 0) {
					GameStep = eGSTEP.STAGE_CLEAR;
					IsClear = true;
					break;
				}
				mPlChr1Index = (mPlChr1Index + 1) % AlivePlList1.Count;
				MainStep = eMSTEP.PLAYER_TURN;
				break;
			}
			break;
		case eGSTEP.STAGE_CLEAR:
			// 協力プレイは終わり（この後の相手の退室は通信切れにしない）
			if (Coop != null) { Coop.endQuest(); }
			GameStep = eGSTEP.RESULT;
			BackGroundFrame.additive_state = new LLState_QuestResult();
			break;
		}
	}
}
