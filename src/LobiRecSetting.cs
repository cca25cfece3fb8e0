/// <summary>
/// Lobi の録画の設定
/// </summary>
public static class LobiRecSetting
{
	public enum Mode { None }
	public static Mode RecMode = Mode.None;
	public static bool isRec;
}
