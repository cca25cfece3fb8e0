/// <summary>
/// Quest result location whose collection is built once and requests only the quest-end JSON
/// loader. The collection is bound to the instance's game object only if an instance exists at
/// first access; otherwise it stays unbound.
/// </summary>
public class QuestResult : LocationDefault<QuestResult> {
	object _collection = null;

	public QuestResult (){}

	protected override ILoadStreamUserCollection<QuestResult> getLSUserCollectionClass() {
		return collection as ILoadStreamUserCollection<QuestResult>;
	}

	object collection {
		get {
			if (QuestResult.getInstance() == null) {
				Debug.Log("QuestResult.getInstance() is NULL ----------------------------------------------------");
				if (_collection == null) _collection = new LSUser_QuestResult<QuestResult>() ;
			} else if (_collection == null) {
				_collection = new LSUser_QuestResult<QuestResult>() {
					gameObject	= QuestResult.getInstance().gameObject
				};
			}
			return _collection;
		}
	}
}


public class LSUser_QuestResult<T>  : ILoadStreamUserCollection<T> {
	public LSUser_QuestResult()
		:base(){
	}

	public override System.Type[] List() {
		return new System.Type[] {
			typeof(LoadJsons_QuestEnd),
		};
	}
}
