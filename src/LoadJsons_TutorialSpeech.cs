/// <summary>
/// チュートリアルのセリフ (Data/TutorialSpeech.json、キーはセリフの番号)
/// </summary>
public class LoadJsons_TutorialSpeech : ILoadJsonUserDefault<TutorialSpeech> { }
