/*
 * Supplies the coop check-start screen's load-stream collection, which lists no component types.
 * It also keeps a map of UI objects keyed by objectType.
 */
using System;
using System.Collections.Generic;

public class Lobby_CoopCheckStart : Lobby_Basic<Lobby_CoopCheckStart>
{
    object _collection = null;
    object collection
    {
        get
        {
            if (_collection == null)
            {
                // Built once, on the first read. It is tied to the gameObject of the instance
                // LocationEntityBase returns, not to this component's own gameObject.
                _collection = new LSUser_Lobby_CoopCheckStart<Lobby_CoopCheckStart>()
                {
                    gameObject = LocationEntityBase<Lobby_CoopCheckStart>.getInstance().gameObject
                };
            }
            return _collection;
        }
    }


    protected override ILoadStreamUserCollection<Lobby_CoopCheckStart> getLSUserCollectionClass()
    {
        return collection as ILoadStreamUserCollection<Lobby_CoopCheckStart>;
    }

    public Dictionary<APEvent_Lobby_CoopCheckStart.objectType, UnityEngine.GameObject> listObject = new Dictionary<APEvent_Lobby_CoopCheckStart.objectType, UnityEngine.GameObject>();
}

public class LSUser_Lobby_CoopCheckStart<T> : ILoadStreamUserCollection<T>
{
    /// <summary>
    /// An empty array, so this screen requests no extra loads.
    /// </summary>
    public override Type[] List()
    {
        return new Type[]
        {
        };
    }
}
