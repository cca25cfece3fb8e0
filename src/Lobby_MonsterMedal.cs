/*
 * Monster medal screen. getLSUserCollectionClass returns a cached nested collection that lists
 * only LoadJsons_MaxCoinRate and is tied to the gameObject of LocationEntityBase's instance.
 */
using System.Collections.Generic;

public class Lobby_MonsterMedal : Lobby_Basic<Lobby_MonsterMedal>
{
    object _collection;
    object collection
    {
        get
        {
            if (_collection == null)
            {
                // Created once, while _collection is still null, and reused after that.
                _collection = new LSUser_LobbyMMonsterMedal<Lobby_MonsterMedal>() { gameObject = LocationEntityBase<Lobby_MonsterMedal>.getInstance().gameObject };
            }
            return _collection;
        }
    }

    protected override ILoadStreamUserCollection<Lobby_MonsterMedal> getLSUserCollectionClass()
    {
        return collection as ILoadStreamUserCollection<Lobby_MonsterMedal>;
    }
    public class LSUser_LobbyMMonsterMedal<T> : ILoadStreamUserCollection<T>
    {
        public override System.Type[] List()
        {
            return new System.Type[]{
            typeof(LoadJsons_MaxCoinRate),
        };
        }
    }
}
