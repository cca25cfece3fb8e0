using LitJson;

/// <summary>
/// ゲーム全体の定義 (Data/MstDefines.json)。GetCommon はキー "common" の行
/// </summary>
public class MstDefinesGetter : ISettingGetter<JsonData, MstDefines>
{
	public static MstDefines GetCommon()
	{
		return table("common");
	}
}
