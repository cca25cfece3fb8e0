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
		battle.UpdateNaviLines(Vector3.forward, true);
		battle.CurrentChrForceShoot();
	}
}
