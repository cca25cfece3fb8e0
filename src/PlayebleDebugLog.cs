/*
 * Keeps an accumulating text buffer in a singleton. Each assignment to text appends one line and
 * Clear empties it, and both copy the whole buffer into a UILabel on the same object when there is
 * one.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// 画面に出すデバッグログ(MUTaskCheckFps が書く)。同じオブジェクトの UILabel に表示する
/// </summary>
public class PlayebleDebugLog : SystemBase<PlayebleDebugLog>
{
	StringBuilder lines = new StringBuilder ();

	public static PlayebleDebugLog getInstance ()
	{
		return Instance;
	}

	public void Clear ()
	{
		lines.Length = 0;
		view ();
	}

	/// <summary>
	/// 代入で一行追加する
	/// </summary>
	public string text {
		get { return lines.ToString (); }
		set {
			lines.AppendLine (value);
			view ();
		}
	}

	void view ()
	{
		UILabel label = GetComponent<UILabel> ();
		if (label != null) {
			label.text = lines.ToString ();
		}
	}
}
