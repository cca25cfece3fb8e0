/// <summary>
/// 大乱闘 (レイド) のボスの一覧 (GetRaidBattleList)。行は RaidBossInstanceInfo
/// </summary>
public class LoadJsons_GetRaidBattleList : ILoadJsonUserNlib< JsonData_GetRaidBattleList, RaidBossInstanceInfo >
{
	public override string getMyApiName( ){
		return ApiTarget.Name.GetRaidBattleList.ToString( );
	}
}

public class JsonData_GetRaidBattleList : LitJson.JsonData { }
