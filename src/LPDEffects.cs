/*
 * Builds each effect prefab from the fixed component list only. It then adds an ACIFader with a
 * load waiter and the screen filter step time, resets it, and registers the prefab by name in the
 * background frame's screenfiler.
 */
using UnityEngine;

/// <summary>
/// エフェクトの初期設定を変更するクラス
/// </summary>
public class LPDEffects : LPDDefault {

	protected override void SetTransform()
	{
		base.SetTransform();
	}
	
	protected override void AddComponentList ()
	{
		AddComponentFixList();
	}
	
	public override void preAction()
	{
		base.preAction();
	}
	
	public override void PostAction()
	{
		base.PostAction();

		newpref.AddComponent<ACIFader>().setDelegater(new ADCLoadWaiter(newpref)).setStepTime(LoaderSetting.screenfilter_time).toActionOfReset();

		LocationEntityBase<BackGroundFrame>.getInstance().screenfiler.Add(newpref.name, newpref);
	}
}
