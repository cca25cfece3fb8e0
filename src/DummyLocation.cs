/// <summary>
/// 画面を持たないロケーション。クエスト開始の通信(LLState_QuestCheck)の置き場所とメッセージ
/// 開始後のストーリーシーン(LLState_VSequence)がチュートリアルのシーン一覧を読むので先に読んでおく
/// </summary>
public class DummyLocation : LocationDefault<DummyLocation>
{
	/// <summary>
	/// Built on the first call to getLSUserCollectionClass and reused; held as object and cast back
	/// on each call.
	/// </summary>
	object _collection = null;

	// 開始を断られた時のダイアログの文言は、開始の通信より先に読んでおく
	public override void AutoComponentPreAction()
	{
		base.AutoComponentPreAction();
		// Starts loading this location's messages under its GameObject name, and
		// AutoComponentPreActionFinished waits for them too.
		Messages.table(name);
	}

	public override bool AutoComponentPreActionFinished()
	{
		return base.AutoComponentPreActionFinished() && Messages.isLoaded(name);
	}

	protected override ILoadStreamUserCollection<DummyLocation> getLSUserCollectionClass()
	{
		if (_collection == null) {
			// The collection is given this location's GameObject.
			_collection = new LSUser_DummyLocation<DummyLocation>() { gameObject = gameObject };
		}
		return _collection as ILoadStreamUserCollection<DummyLocation>;
	}
}

public class LSUser_DummyLocation<T> : ILoadStreamUserCollection<T>
{
	public override System.Type[] List()
	{
		// The tutorial master is the only stream this location loads.
		return new System.Type[] { typeof(LoadJsons_MstTutorial) };
	}
}
