/// <summary>
/// デッキ編成の全件 (GetDeckDataAll)
/// </summary>
public class LoadJsons_GetDeckDataAll : ILoadJsonUserNlib< JsonData_GetDeckDataAll, DeckData >
{
	/// <summary>
	/// Returns the enum member name "GetDeckDataAll" as the API name.
	/// </summary>
	public override string getMyApiName( ){
		return ApiTarget.Name.GetDeckDataAll.ToString( );
	}
}

/// <summary>
/// Empty subclass used only as this loader's JSON type.
/// </summary>
public class JsonData_GetDeckDataAll : LitJson.JsonData { }
