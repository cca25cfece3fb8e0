/*
 * After the base post-action, attaches the battle, camera, input, effect, character post-process
 * and battle-info components to the newly created prefab, so they share its lifetime.
 */
using UnityEngine;

/// <summary>
/// 追加でシステム専用のControlを付与するクラス
/// </summary>
public class LPDAppQuestSystem : LPDDefault {

	public override void preAction()
	{
		base.preAction();
	}
	
	public override void PostAction()
	{
		base.PostAction ();
        Debug.Log("LPDAppQuestSystem: 追加系統");

        //バトルの管理クラスを追加
		newpref.AddComponent<BattleSystem>();
		newpref.AddComponent<BattleCameraSystem>();
        newpref.AddComponent<PlInputSystem>();
        newpref.AddComponent<EffectControlSystem>();
        newpref.AddComponent<ChrPostProcessSystem>();

        newpref.AddComponent<BattleInfoManager>();
        
    }

}
