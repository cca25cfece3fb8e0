/*
 * Mission list screen. Its lazily built collection requests LoadJsons_MissionDetail and is passed
 * to the base class through getLSUserCollectionClass.
 */
using System.Collections.Generic;

public class Lobby_MissionList : Lobby_Basic<Lobby_MissionList>
{
    object _collection;
    object collection
    {
        get
        {
            if( _collection == null)
            {
                // Built on the first read and tied to the gameObject of LocationEntityBase's
                // instance.
                _collection = new LSUser_LobbyMission<Lobby_MissionList> () { gameObject = LocationEntityBase<Lobby_MissionList>.getInstance ().gameObject };
            }
            return _collection;
        }
    }

    protected override ILoadStreamUserCollection<Lobby_MissionList> getLSUserCollectionClass()
    {
        return collection as ILoadStreamUserCollection<Lobby_MissionList>;
    }
}
public class LSUser_LobbyMission<T> : ILoadStreamUserCollection<T>
{
    public override System.Type[] List()
    {
        return new System.Type[]{
            typeof(LoadJsons_MissionDetail)
        };
    }
}
