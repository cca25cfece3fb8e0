/*
 * Shop screen whose cached load-stream collection requests LoadJsons_LobbyShopSetting and
 * LoadJsons_LobbyShopMenu, in that order.
 */
using System;
public class Lobby_Shop : Lobby_Basic<Lobby_Shop>
{
	private object _collection = null;

	object collection
	{
		get
		{
			if (this._collection == null)
			{
				// Made once and tied to the gameObject of the instance LocationEntityBase returns.
				this._collection = new LSUser_LobbyShop<Lobby_Shop>()
				{
					gameObject = LocationEntityBase<Lobby_Shop>.getInstance().gameObject
				};
			}
			return this._collection;
		}
	}

	protected override ILoadStreamUserCollection<Lobby_Shop> getLSUserCollectionClass()
	{
		return this.collection as ILoadStreamUserCollection<Lobby_Shop>;
	}
}

public class LSUser_LobbyShop<T> : ILoadStreamUserCollection<T>
{
	public LSUser_LobbyShop()
	{
	}

	public override Type[] List()
	{
		return new Type[]
		{
			typeof(LoadJsons_LobbyShopSetting),
			typeof(LoadJsons_LobbyShopMenu)
		};
	}
}
