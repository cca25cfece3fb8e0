using UnityEngine;

/// <summary>
/// シーンに一つだけ置くシステムコンポーネントの基底。
/// Instance はシーンから探してキャッシュする。無ければ null (サブクラスの Awake には頼らない)。
/// </summary>
public class SystemBase<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get {
			if (instance == null) {
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
