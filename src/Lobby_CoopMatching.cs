/*
 * Gives the coop matching screen a load-stream collection listing the coop quest list and sub-list
 * loaders. The collection is created lazily and returned through getLSUserCollectionClass, and
 * listObject maps objectType values to UI objects.
 */
using System;
using System.Collections.Generic;


public class Lobby_CoopMatching : Lobby_Basic<Lobby_CoopMatching>
{
    object _collection = null;
    object collection
    {
        get
        {
            if (_collection == null)
            {
                // Created on the first read and reused on every later read.
                _collection = new LSUser_Lobby_CoopMatching<Lobby_CoopMatching>()
                {
                    gameObject = LocationEntityBase<Lobby_CoopMatching>.getInstance().gameObject
                };
            }
            return _collection;
        }
    }


    protected override ILoadStreamUserCollection<Lobby_CoopMatching> getLSUserCollectionClass()
    {
        return collection as ILoadStreamUserCollection<Lobby_CoopMatching>;
    }


    public Dictionary<APEvent_Lobby_CoopMatching.objectType, UnityEngine.GameObject> listObject = new Dictionary<APEvent_Lobby_CoopMatching.objectType, UnityEngine.GameObject>();
}

public class LSUser_Lobby_CoopMatching<T> : ILoadStreamUserCollection<T>
{
    public override Type[] List()
    {
        // The quest list loader is listed before the sub-list loader.
        return new Type[]
        {
            typeof(LoadJsons_CoopQuestList),
            typeof(LoadJsons_CoopQuestListSub)
        };
    }
}
