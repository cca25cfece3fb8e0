using LitJson;

/// <summary>
/// キャラごとのボイス。QuestMainMenu が読む
/// </summary>
public class LoadJsons_VoiceSetting : ILoadJsonUserDefault<VoiceSetting>
{
	/// <summary>
	/// ChrType のボイス名 (無ければ null)
	/// </summary>
	public static new string Get(string chrType)
	{
		VoiceSetting v = ISettingGetter<JsonData, VoiceSetting>.table(chrType);
		return v != null ? v.voice : null;
	}
}
