using UnityEngine;

/// <summary>
/// ロケーション内の位置(URI)の補助。ルートの GameObject がロケーションで、その名前がロケーション名(設定やメッセージの名前)。
/// </summary>
public static class LoadUri
{
	public static Transform getRootTransform(this Transform t)
	{
		return t.root;
	}

	/// <summary>
	/// 所属するロケーションの名前
	/// </summary>
	public static string getUriParent(Transform t)
	{
		return t.root.name;
	}

	/// <summary>
	/// ログ用のパス "BackGroundFrame/Loader/..."
	/// </summary>
	public static string getUriName(Transform t)
	{
		if (t == null) { return "null"; }
		return (t.parent == null) ? t.name : getUriName(t.parent) + "/" + t.name;
	}

	/// <summary>
	/// id 属性でノードを選ぶ XPath。キーは "Class.Method" 形式なので要素名にはしない
	/// </summary>
	public static string getSelectNodeString(string key)
	{
		return "//*[@id='" + key + "']";
	}

	public static ILocationEntity getLocation(this GameObject go)
	{
		return go.transform.root.GetComponent<ILocationEntity>();
	}
}
