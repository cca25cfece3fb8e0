/// <summary>
/// チュートリアルのセリフ一つ
/// </summary>
[System.Serializable]
public class TutorialSpeech : ISetting
{
	public string massage;
}
