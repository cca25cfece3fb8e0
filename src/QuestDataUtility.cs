/*
 * Loads a master and a new transaction component on one object, then runs callback when both are
 * loaded. An existing master is reused, but any old transaction is destroyed and replaced, so
 * setup can prepare the new one before a queue waits for both to report loaded.
 */
using UnityEngine;

/// <summary>
/// クエストのデータ読み込みの補助
/// </summary>
public class QuestDataUtility
{
	/// <summary>
	/// マスタ(TMaster)と transaction(TTrn)を hundle に読み込み、両方揃ったら callback を呼ぶ
	/// マスタは読み込み済みならそのまま使い、transaction は毎回読み直す（setup で送信前に設定できる）
	/// </summary>
	public static void LoadToMasterAndTransaction<TMaster, TTrn>(GameObject hundle, System.Action<TTrn> setup, System.Action callback)
		where TMaster : ILoadStreamUser
		where TTrn : ILoadStreamUser
	{
		TMaster master = hundle.GetComponent<TMaster>();
		if (master == null) {
			master = hundle.AddComponent<TMaster>();
		}
		TTrn old = hundle.GetComponent<TTrn>();
		if (old != null) {
			Object.Destroy(old);
		}
		TTrn trn = hundle.AddComponent<TTrn>();
		if (setup != null) {
			setup(trn);
		}
		// The new transaction's hash code gives each call its own box, so overlapping calls don't
		// share a wait condition.
		QueboxCollection.createQueboxAndAddQue("LoadToMasterAndTransaction." + typeof(TTrn) + "." + trn.GetHashCode(), () => {
			return master.isLoaded() && trn.isLoaded();
		}, callback);
	}
}
