/// <summary>
/// ロビーのタブ: ショップ
/// </summary>
public class LLState_Lobby_Shop : LLState_Lobby_ParentBase<Lobby_Shop>
{
	public LLState_Lobby_Shop(bool startup_setactive = false) : base(startup_setactive)
	{
		// Purchase and medal exchange are the child states, and Purchase removes itself when given
		// a type outside its own screens.
		sub_states = new ILocationLoaderOnState[] {
			new LLState_Purchase(),
			new LLState_Lobby_MedalExchange(),
		};
	}
}
