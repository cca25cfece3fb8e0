/*
 * Title screen controller: play fades out the black screen filter, waits fadeOutTime seconds, then
 * marks the screen as played so that a tap on it requests the login-check state. Its coroutines
 * stop when the component is destroyed.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 起動時に挿入するスクリーンコントローラ Title
/// </summary>
public class LPDBootFrameCoroutine_Title : LPDBootFrameCoroutine_Base
{
    public bool isPlayed;
    protected override IEnumerator play()
    {
        ACIFader screen = BackGroundFrame.getScreenFader(BackGroundFrame.ScreenFilter.ScreenBlack);
        // 再生が終わってからのタイトルのタップでログインへ
        UIEventListener.Get(current).onClick = (go) => { if (isPlayed) BackGroundFrame.next_state = new LLState_LoginCheck(); };

        if (screen != null)
        {
            screen.toActionOfOut();
        }

        yield return new WaitForSeconds(fadeOutTime);

        // Taps that arrive before this flag is set do nothing.
        isPlayed = true;
    }

   void OnDestroy()
    {
        StopCroutine();
    }

    public void StopCroutine()
    {
        StopAllCoroutines();
    }
}
