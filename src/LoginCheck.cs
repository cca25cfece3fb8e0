/// <summary>
/// ログインチェックのロケーション (画面はない)。ログインの通信を持つ
/// </summary>
public class LoginCheck : LocationDefault<LoginCheck>
{
	/// <summary>
	/// Built on the first call and reused, so each request returns the same LSUser_LoginCheck bound
	/// to this GameObject.
	/// </summary>
	object _collection = null;

	protected override ILoadStreamUserCollection<LoginCheck> getLSUserCollectionClass()
	{
		if (_collection == null) {
			_collection = new LSUser_LoginCheck<LoginCheck>{ gameObject = gameObject };
		}
		return _collection as ILoadStreamUserCollection<LoginCheck>;
	}

	/// <summary>
	/// Empty override, so no base message table behaviour runs here.
	/// </summary>
	public override void setMessageTable(){}
}
