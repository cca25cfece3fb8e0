/*
 * Monster sale screen. Like the medal screen, it hands the base class a cached nested collection
 * that requests only LoadJsons_MaxCoinRate.
 */
using System.Collections.Generic;

public class Lobby_MonsterSale : Lobby_Basic<Lobby_MonsterSale>
{
    object _collection;
    object collection
    {
        get
        {
            if (_collection == null)
            {
                // Built on the first read and tied to the gameObject of LocationEntityBase's
                // instance.
                _collection = new LSUser_LobbyMMonsterSale<Lobby_MonsterSale>() { gameObject = LocationEntityBase<Lobby_MonsterSale>.getInstance().gameObject };
            }
            return _collection;
        }
    }
    protected override ILoadStreamUserCollection<Lobby_MonsterSale> getLSUserCollectionClass()
    {
        return collection as ILoadStreamUserCollection<Lobby_MonsterSale>;
    }
    public class LSUser_LobbyMMonsterSale<T> : ILoadStreamUserCollection<T>
    {
        public override System.Type[] List()
        {
            return new System.Type[]{
            typeof(LoadJsons_MaxCoinRate),
        };
        }
    }
}
