/*
 * A screenless location that loads only the owner's profile through a lazily built, reused
 * collection. Reload clears and loads it again, as evolution does after a success.
 */
using System;

/// <summary>
/// プレイヤーのプロフィール (LoadJsons_OwnerProfile) を読むロケーション (画面はない)。Reload で作り直して読み込み直す
/// </summary>
public class OwnerProfileManager : LocationDefault<OwnerProfileManager>
{
	/// <summary>
	/// Created on the first request and returned unchanged after that.
	/// </summary>
	ILoadStreamUserCollection<OwnerProfileManager> collection;

	public static void Reload()
	{
		ClearLocation();
		LoadLocation(null);
	}

	protected override ILoadStreamUserCollection<OwnerProfileManager> getLSUserCollectionClass()
	{
		if (collection == null) {
			collection = new LSUser_OwnerProfileManager() { gameObject = gameObject };
		}
		return collection;
	}

	public override string AutoComponentName()
	{
		return null;
	}

	public override void setMessageTable(){}

	class LSUser_OwnerProfileManager : ILoadStreamUserCollection<OwnerProfileManager>
	{
		public override Type[] List()
		{
			return new Type[] { typeof(LoadJsons_OwnerProfile) };
		}
	}
}
