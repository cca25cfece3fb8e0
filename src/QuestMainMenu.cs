/// <summary>
/// クエスト中のUI（バトルUI・チャット）とそのメッセージ。LLState_Quest が Quest と一緒に開く
/// チャットのボイス (LoadJsons_VoiceSetting) を読んでから UI を作る
/// </summary>
public class QuestMainMenu : LocationDefault<QuestMainMenu>
{
	/// <summary>
	/// Built on first request and cached, so every call returns the same collection, which loads
	/// only the voice settings the chat needs.
	/// </summary>
	object _collection = null;

	protected override ILoadStreamUserCollection<QuestMainMenu> getLSUserCollectionClass()
	{
		if (_collection == null) {
			_collection = new LSUser_QuestMainMenu<QuestMainMenu>() { gameObject = gameObject };
		}
		return _collection as ILoadStreamUserCollection<QuestMainMenu>;
	}
}

public class LSUser_QuestMainMenu<T> : ILoadStreamUserCollection<T>
{
	public override System.Type[] List()
	{
		return new System.Type[] { typeof(LoadJsons_VoiceSetting) };
	}
}
