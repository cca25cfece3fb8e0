/*
 * Medal exchange screen. Start fetches the LLState_Lobby_MedalExchange state from BackGroundFrame,
 * and Update checks its onBackKey flag every frame to return to the shop. The nested collection
 * type, built lazily, requests only the medal ID loader.
 */
using UnityEngine;

public class Lobby_MedalExchange : Lobby_Basic<Lobby_MedalExchange>
{
	private LLState_Lobby_MedalExchange lobbyclass;

	private string onBackKeyMethod;

	private object _collection = null;

	object collection
	{
		get
		{
			if (this._collection == null)
			{
				this._collection = new LSUser_LobbyMedalShop<Lobby_MedalExchange>()
				{
					gameObject = LocationEntityBase<Lobby_MedalExchange>.getInstance().gameObject
				};
			}
			return this._collection;
		}
	}

	public Lobby_MedalExchange()
	{
	}

	private void Start()
	{
		// Looked up once. If the state is absent, Update does nothing for the rest of this
		// component's life.
		this.lobbyclass = LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance<LLState_Lobby_MedalExchange>();
	}

	private void Update()
	{
		if (this.lobbyclass != null && this.lobbyclass.onBackKey)
		{
			// Cleared first, so one back-key press causes only one return.
			this.lobbyclass.onBackKey = false;
			SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel", null);
			// Both calls go to the shop state, not to home.
			APEvent_Lobby_Home.callInformationWindow(typeof(LLState_Lobby_Shop));
			APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Shop));
		}
	}

	protected override ILoadStreamUserCollection<Lobby_MedalExchange> getLSUserCollectionClass()
	{
		return this.collection as ILoadStreamUserCollection<Lobby_MedalExchange>;
	}

	public class LSUser_LobbyMedalShop<T> : ILoadStreamUserCollection<T>
	{
		public LSUser_LobbyMedalShop()
		{
		}

		/// <summary>
		/// A single loader type, LoadJsons_MedalId.
		/// </summary>
		public override System.Type[] List()
		{
			return new System.Type[]
			{
				typeof(LoadJsons_MedalId)
			};
		}
	}
}
