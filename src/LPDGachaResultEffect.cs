/*
 * After the base post-action, attaches an EffectControlSystem to the newly created prefab.
 */
using UnityEngine;

public class LPDGachaResultEffect : LPDDefault {

    public override void preAction()
    {
        base.preAction();
    }
    
    public override void PostAction()
    {
        base.PostAction();
        this.newpref.AddComponent <EffectControlSystem>();
    }
}
