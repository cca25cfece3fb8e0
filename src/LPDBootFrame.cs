using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 起動時に挿入するスクリーン
/// </summary>
public class LPDBootFrame : LPDDefault {

    static Dictionary<string, int> bgx;

    public override void PostAction()
    {
        base.PostAction();

        GameObject t = parent_transform.gameObject;
        // Prefabs with any other name get no controller.
        switch (newpref.name)
        {
            case "Title":
                t.AddComponent<LPDBootFrameCoroutine_Title>().setTarget(newpref).setTimer(parent_transform.gameObject).setNext();
                break;

            case "Copyright":
                t.AddComponent<LPDBootFrameCoroutine_Copyright>().setTarget(newpref).setTimer(parent_transform.gameObject).Action();
                break;
        }
    }
			
}
