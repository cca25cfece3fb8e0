/// <summary>
/// キャラのボイス (Data/VoiceSetting.json、キーは ChrType)
/// </summary>
[System.Serializable]
public class VoiceSetting : ISetting
{
	public string voice;
}
