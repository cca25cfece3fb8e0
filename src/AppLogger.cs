/*
 * Buffers timestamped event lines in memory. SendLog prints them as one block and then empties the
 * buffer.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// アプリの出来事(ログイン、ログアウト、ステート変更、チュートリアル、通信)の記録。SendLog でまとめて出力して空にする
/// </summary>
public class AppLogger : Singleton<AppLogger>
{
	public List<string> entries = new List<string> ();

	public static void Write (LoaderSetting.LoggerType type, object value)
	{
		// Each line holds seconds since startup to two decimals, then the type and the value, for
		// example "12.50 {type} {value}".
		GetInstance ().entries.Add (string.Format ("{0:0.00} {1} {2}", Time.realtimeSinceStartup, type, value));
	}

	public void SendLog ()
	{
		Debug.Log ("AppLogger ...\n{0}", string.Join ("\n", entries.ToArray ()));
		entries.Clear ();
	}
}
