using UnityEngine;

/// <summary>
/// シーケンス(seq)の要素が使う登場キャラクター
/// </summary>
public abstract class ISequenceHundle
{
	/// <summary>
	/// seq の名前のキャラクター(シーンにいるもの)。いなければ null
	/// </summary>
	public static GameObject getCharacter (UriElement element)
	{
		return GameObject.Find (element.seq);
	}
}
