/// <summary>
/// プレイヤーのプロフィールのロケーション。Reload で作り直して読み込み直す
/// </summary>
public class OwnerProfileManager : LocationDefault<OwnerProfileManager>
{
	public static void Reload()
	{
		ClearLocation();
		LoadLocation(null);
	}
}
