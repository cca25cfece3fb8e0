/*
 * Dungeon team-select screen that gives the base class a load-stream collection with no types,
 * built on first access and cached in _collection. It also keeps a map of UI objects keyed by
 * objectType.
 */
using System.Collections.Generic;
using UnityEngine;


public class Lobby_DungeonTeamselect : Lobby_Basic<Lobby_DungeonTeamselect>
{
    #region メンバー変数
    object _collection;

    public Dictionary<APEvent_Lobby_DungeonTeamselect.objectType, UnityEngine.GameObject> listObject = new Dictionary<APEvent_Lobby_DungeonTeamselect.objectType, UnityEngine.GameObject>();

    #endregion

    #region Unityメンバー関数

    protected override ILoadStreamUserCollection<Lobby_DungeonTeamselect> getLSUserCollectionClass()
    {
        // Reads the collection property, which builds the collection if _collection is still null.
        return collection as ILoadStreamUserCollection<Lobby_DungeonTeamselect>;
    }

    object collection
    {
        get
        {
            if (this._collection == null)
            {
                // Tied to the gameObject of LocationEntityBase's instance, not to this component's
                // own gameObject.
                this._collection = new LSUser_Lobby_DungeonTeamselect<Lobby_DungeonTeamselect>()
                {
                    gameObject = LocationEntityBase<Lobby_DungeonTeamselect>.getInstance().gameObject
                };
            }
            return this._collection;
        }
    }


    #endregion
}

public class LSUser_Lobby_DungeonTeamselect<T> : ILoadStreamUserCollection<T>
{
    public override System.Type[] List()
    {
        // An empty array, so no components are requested.
        return new System.Type[]
        {
        };
    }
}
