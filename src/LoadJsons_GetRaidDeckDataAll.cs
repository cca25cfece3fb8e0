/// <summary>
/// レイド戦用デッキの全件 (GetRaidDeckDataAll)
/// </summary>
public class LoadJsons_GetRaidDeckDataAll : ILoadJsonUserNlib< JsonData_GetRaidDeckDataAll, DeckData >
{
	/// <summary>
	/// Same DeckData rows as GetDeckDataAll, but sent as the GetRaidDeckDataAll API.
	/// </summary>
	public override string getMyApiName( ){
		return ApiTarget.Name.GetRaidDeckDataAll.ToString( );
	}
}

public class JsonData_GetRaidDeckDataAll : LitJson.JsonData { }
