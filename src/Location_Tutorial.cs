/*
 * Tutorial location whose lazily built collection asks only for the tutorial master JSON loader.
 */
using System;

public class Tutorial : LocationDefault<Tutorial>
{
	public Tutorial() {}

	object _collection = null;

	protected override ILoadStreamUserCollection<Tutorial> getLSUserCollectionClass() {
		return collection as ILoadStreamUserCollection<Tutorial>;
	}
	/// <summary>
	/// LSUSER用コレクション
	/// </summary>
	object collection {
		get {
			// If no instance exists at first access, the collection is created without a game
			// object and kept. Later accesses then never bind one.
			if (Tutorial.getInstance() == null) {
				Debug.Log("Tutorial.getInstance() is NULL ----------------------------------------------------");
				if (_collection == null) _collection = new LSUser_Tutorial<Tutorial>() ;
			} else if (_collection == null) {
				_collection = new LSUser_Tutorial<Tutorial>() {
					gameObject	= Tutorial.getInstance().gameObject
				};
			}
			return _collection;
		}
	}
}

public class LSUser_Tutorial<T>  : ILoadStreamUserCollection<T> {
	public LSUser_Tutorial()
		:base(){
	}

	/// <summary>
	/// 最初のストーリー (LLState_VSequence) がチュートリアルのストーリーの一覧を読む
	/// </summary>
	public override System.Type[] List() {
		return new System.Type[] {
			typeof(LoadJsons_MstTutorial),
		};
	}
}
