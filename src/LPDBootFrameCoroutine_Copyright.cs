using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

/// <summary>
/// 起動時に挿入するスクリーンコントローラ Copyright
/// </summary>
public class LPDBootFrameCoroutine_Copyright : LPDBootFrameCoroutine_Base
{
    protected override IEnumerator play()
    {
        current.SetActive(false);
        // Needs next to be set first, as LPDBootFrame does for a prefab named Title.
        LPDBootFrameCoroutine_Base.next.Action();
        LPDBootFrameCoroutine_Base.next = null;

        yield break;
    }
}
