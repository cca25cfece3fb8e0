/// <summary>
/// ガチャ一覧 (GetGachaList)。Lobby に付き、isReload が立つと次にガチャを開く時に読み直す
/// </summary>
public class LoadJsons_Gachasetting : ILoadJsonUserNlib<JsonData_Gachasetting, Gachasetting>
{
	/// <summary>
	/// The flag starts false, so a new loader does not ask for a reload.
	/// </summary>
	public bool isReload = false;

	public override string getMyApiName()
	{
		// The API name is the text of the GetGachaList enum value.
		return ApiTarget.Name.GetGachaList.ToString();
	}
}

/// <summary>
/// This empty subclass of JsonData serves as a distinct type argument for the gacha list response.
/// </summary>
public class JsonData_Gachasetting : LitJson.JsonData { }
