/// <summary>
/// Lobi の録画。一覧は Lobi の画面で開き、ボス戦の録画にはボスの名前を付ける
/// </summary>
public static class BattleRec
{
	public static bool viewCameraMode;	// 録画のカメラを出す (SecretLobiCamera)
	public static string RecBossName;

	public static void RecList()
	{
		CommunityBridge.recListHandler();
	}

	public static void SaveRecBossData(string bossName)
	{
		RecBossName = bossName;
	}
}
