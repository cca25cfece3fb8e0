/// <summary>
/// Tutorial battle UI location that raises a loading indicator named TutorialBattleUI in its
/// pre-action. It sets OnLoaded to lower that indicator, replacing any earlier OnLoaded. Its
/// collection is built once and requests only the tutorial speech JSON loader. The collection gets
/// the instance's game object only if an instance exists at that first access.
/// </summary>
public class TutorialBattleUI : LocationDefault<TutorialBattleUI> {

	object _collection = null;

	public TutorialBattleUI (){
	}

	public override void AutoComponentPreAction(){
		base.AutoComponentPreAction();
		LoadBase.isLoading(true, "TutorialBattleUI");
		OnLoaded = new System.Action(()=>{
			LoadBase.isLoading(false, "TutorialBattleUI");
		});

	}

	protected override ILoadStreamUserCollection<TutorialBattleUI> getLSUserCollectionClass() {
		return collection as ILoadStreamUserCollection<TutorialBattleUI>;
	}
	/// <summary>
	/// LSUSER用コレクション
	/// </summary>
	object collection {
		get {
			if (TutorialBattleUI.getInstance() == null) {
				Debug.Log("TutorialBattleUI.getInstance() is NULL ----------------------------------------------------");
				if (_collection == null) _collection = new LSUser_TutorialBattleUI<TutorialBattleUI>() ;
			} else if (_collection == null) {
				_collection = new LSUser_TutorialBattleUI<TutorialBattleUI>() {
					gameObject	= TutorialBattleUI.getInstance().gameObject
				};
			}
			return _collection;
		}
	}
}

public class LSUser_TutorialBattleUI<T>  : ILoadStreamUserCollection<T> {
	public LSUser_TutorialBattleUI()
		:base(){
	}

	public override System.Type[] List() {
		return new System.Type[] {
			// チュートリアルセリフ
			typeof(LoadJsons_TutorialSpeech),
		};
	}
}
