/// <summary>
/// ログインボーナスのロケーション。今日のシートを読む
/// </summary>
public class LoginBonus : LocationDefault<LoginBonus>
{
	/// <summary>
	/// Built on the first call and reused after that, so every request gets the same collection
	/// tied to this GameObject; it is stored as object, so the return casts it.
	/// </summary>
	object _collection = null;

	protected override ILoadStreamUserCollection<LoginBonus> getLSUserCollectionClass()
	{
		if (_collection == null) {
			_collection = new LSUser_LoginBonus<LoginBonus>{ gameObject = gameObject };
		}
		return _collection as ILoadStreamUserCollection<LoginBonus>;
	}

	/// <summary>
	/// 今日のシート (今日の分がなければ null)
	/// </summary>
	public LoginBonusSeet GetSeet()
	{
		return GetComponent<LoadJsons_LoginBonus>().seet;
	}
}
