/*
 * Monster screen whose load-stream collection, created on first access, lists only
 * LoadJsons_LobbyMonster.
 */
using System;

public class Lobby_Monster : Lobby_Basic<Lobby_Monster>
{
	private object _collection = null;

	object collection
	{
		get
		{
			if (this._collection == null)
			{
				// Cached in _collection, so later calls reuse the same instance.
				this._collection = new LSUser_LobbyMonster<Lobby_Monster>()
				{
					gameObject = LocationEntityBase<Lobby_Monster>.getInstance().gameObject
				};
			}
			return this._collection;
		}
	}

	protected override ILoadStreamUserCollection<Lobby_Monster> getLSUserCollectionClass()
	{
		return this.collection as ILoadStreamUserCollection<Lobby_Monster>;
	}
}

public class LSUser_LobbyMonster<T> : ILoadStreamUserCollection<T>
{
	public LSUser_LobbyMonster()
	{
	}

	public override Type[] List()
	{
		return new Type[]
		{
			typeof(LoadJsons_LobbyMonster)
		};
	}
}
