/*
 * Dungeon coop screen. Its post-action hooks repositionNow to OnLoaded, and it gives the base
 * class a lazily built load-stream collection that lists no types. listObject maps objectType
 * values to UI objects.
 */
using System.Collections.Generic;
using UnityEngine;
public class Lobby_DungeonCoop : Lobby_Basic<Lobby_DungeonCoop>
{
    //HACK 機能面から動作処理をスクリプトの初期化まで持ってきている
    public override void AutoComponentPostAction()
    {
        base.AutoComponentPostAction();
        // Subscribed after the base call, and every later post-action adds another handler.
        OnLoaded += () =>
        {
            repositionNow();
        };
    }

    #region メンバー変数

    object _collection = null;
    object collection
    {
        get
        {
            if (this._collection == null)
            {
                // Tied to the gameObject of LocationEntityBase's instance and kept for later
                // reads.
                this._collection = new LSUser_Lobby_DungeonCoop<Lobby_DungeonCoop>()
                {
                    gameObject = LocationEntityBase<Lobby_DungeonCoop>.getInstance().gameObject
                };
            }
            return this._collection;
        }
    }

    public Dictionary<APEvent_Lobby_DungeonCoop.objectType, GameObject> listObject = new Dictionary<APEvent_Lobby_DungeonCoop.objectType, GameObject>();
    #endregion
    protected override ILoadStreamUserCollection<Lobby_DungeonCoop> getLSUserCollectionClass()
    {
        return collection as ILoadStreamUserCollection<Lobby_DungeonCoop>;
    }
}

public class LSUser_Lobby_DungeonCoop<T> : ILoadStreamUserCollection<T>
{
    public override System.Type[] List()
    {
        // An empty list, so this screen adds no loaders.
        return new System.Type[]
        {
        };
    }
}
