/*
 * On a click on this object, aims the battle's guide lines straight ahead and forces the current
 * character to shoot, unless no battle exists or, in co-op, this client isn't the one operating.
 */
using UnityEngine;

/// <summary>
/// プレイヤーの入力。フィールドをタップすると行動中のキャラを前へ打ち出す
/// </summary>
public class PlInputSystem : MonoBehaviour
{
	void OnClick()
	{
		BattleSystem battle = SystemBase<BattleSystem>.Instance;
		if (battle == null) { return; }
		// 協力プレイでは自分の操作の番だけ
		Quest q = Quest.getInstance();
		if (q != null && q.matchingflg && (SystemBase<WSCoopBattle>.Instance == null || !SystemBase<WSCoopBattle>.Instance.mIsOperate)) { return; }
		battle.UpdateNaviLines(Vector3.forward, true);
		battle.CurrentChrForceShoot();
	}
}
