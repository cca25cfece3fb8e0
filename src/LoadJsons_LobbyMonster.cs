/// <summary>
/// 所持モンスター (GetInventoryList)。表は userInventoryId ごとの TrnMonster
/// </summary>
public class LoadJsons_LobbyMonster : ILoadJsonUserNlib<JsonData_LobbyMonster, TrnMonster>
{
	public override string getMyApiName()
	{
		return ApiTarget.Name.GetInventoryList.ToString();
	}
}

public class JsonData_LobbyMonster : LitJson.JsonData { }
