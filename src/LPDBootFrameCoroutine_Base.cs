/*
 * Base for boot-screen controllers, configured through chained setters that each return the
 * instance. Action activates the target object and runs the subclass's play coroutine. The static
 * next slot holds one controller at a time, so a later setNext replaces an earlier one.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 起動時に挿入するスクリーンコントローラ基底
/// </summary>
public abstract class LPDBootFrameCoroutine_Base : MonoBehaviour
{
    public static LPDBootFrameCoroutine_Base next;
    public GameObject timer;
    public GameObject current;
    /// <summary>
    /// Timings are read from Define's boot scene table by index 0 to 4 when the component is
    /// created.
    /// </summary>
    public float dispTime = Define._boot_scene_time_collection[0];
    public float fadeInTime = Define._boot_scene_time_collection[1];
    public float fadeOutTime = Define._boot_scene_time_collection[2];
    public float curDispTime = Define._boot_scene_time_collection[3];
    public float blinktime = Define._boot_scene_time_collection[4];

    protected abstract IEnumerator play();

    public LPDBootFrameCoroutine_Base setNext()
    {
        next = this;
        return this;
    }

    public LPDBootFrameCoroutine_Base setTimer(GameObject t)
    {
        timer = t;
        return this;
    }

    public LPDBootFrameCoroutine_Base setTarget(GameObject t)
    {
        current = t;
        return this;
    }

    public void Action()
    {
        current.SetActive(true);
        StartCoroutine(play());
    }
}
