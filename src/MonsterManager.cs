/*
 * A screenless location that loads owned monsters together with the monster, evolution,
 * limit-break, growth and common-define masters through one lazily built collection. Reload clears
 * it and loads it again; evolution calls Reload after a success.
 */
using System;

/// <summary>
/// 所持モンスターのロケーション (画面はない)。Reload で作り直して読み込み直す。
/// 所持モンスター (LoadJsons_LobbyMonster) と、一覧・進化・協力のカードが読むマスタ (共通定義を含む) を読む
/// </summary>
public class MonsterManager : LocationDefault<MonsterManager>
{
	ILoadStreamUserCollection<MonsterManager> collection;

	public static void Reload()
	{
		// Clearing before loading makes every type in LSUser_MonsterManager's list load again.
		ClearLocation();
		LoadLocation(null);
	}

	protected override ILoadStreamUserCollection<MonsterManager> getLSUserCollectionClass()
	{
		if (collection == null) {
			collection = new LSUser_MonsterManager() { gameObject = gameObject };
		}
		return collection;
	}

	public override string AutoComponentName()
	{
		return null;
	}

	public override void setMessageTable(){}

	class LSUser_MonsterManager : ILoadStreamUserCollection<MonsterManager>
	{
		public override Type[] List()
		{
			return new Type[] { typeof(LoadJsons_MstMonster), typeof(LoadJsons_MstEvolution), typeof(LoadJsons_MstLimitBreakMaterial), typeof(LoadJsons_MstGrowCoef), typeof(LoadJsons_MstDefines), typeof(LoadJsons_LobbyMonster) };
		}
	}
}
