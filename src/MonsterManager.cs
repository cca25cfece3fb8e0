/// <summary>
/// 所持モンスターのロケーション。Reload で作り直して読み込み直す
/// </summary>
public class MonsterManager : LocationDefault<MonsterManager>
{
	public static void Reload()
	{
		ClearLocation();
		LoadLocation(null);
	}
}
