/*
 * Dungeon area-select popup that subscribes repositionNow to OnLoaded after the base post-action.
 * Each call to AutoComponentPostAction adds one more subscription.
 */
using System.Collections.Generic;
using UnityEngine;
public class Lobby_DungeonAreaSelectPopup : Lobby_Basic<Lobby_DungeonAreaSelectPopup>
{
    //HACK 機能面から動作処理をスクリプトの初期化まで持ってきている
    public override void AutoComponentPostAction()
    {
        base.AutoComponentPostAction();
        OnLoaded += () =>
        {
            repositionNow();
        };
    }

    #region メンバー変数

    /// <summary>
    /// Starts empty and is keyed by objectType.
    /// </summary>
    public Dictionary<APEvent_Lobby_DungeonAreaSelectPopup.objectType, UnityEngine.GameObject> listObject = new Dictionary<APEvent_Lobby_DungeonAreaSelectPopup.objectType, UnityEngine.GameObject>();

    #endregion
}
