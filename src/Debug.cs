/*
 * Log and LogWarning call format only while isLogView is true; LogError always does. format
 * returns "Null" for a null message and returns the text unchanged when there are no arguments.
 */
using System;

/// <summary>
/// プロジェクト共通のログ出力。UnityEngine.Debug を隠し、書式と引数を受け取る。
/// 引数がある時だけ string.Format し、書式が壊れていても落とさずにそのまま出す。
/// </summary>
public static class Debug
{
	public static bool isDebugBuild { get { return UnityEngine.Debug.isDebugBuild; } }
	// false で Log / LogWarning を出さない(エラーは常に出す)
	public static bool isLogView = true;

	public static void Log(object message, params object[] args)
	{
		if (isLogView) { UnityEngine.Debug.Log(format(message, args)); }
	}
	public static void LogWarning(object message, params object[] args)
	{
		if (isLogView) { UnityEngine.Debug.LogWarning(format(message, args)); }
	}
	public static void LogError(object message, params object[] args)
	{
		UnityEngine.Debug.LogError(format(message, args));
	}

	static string format(object message, object[] args)
	{
		string s = message == null ? "Null" : message.ToString();
		if (args == null || args.Length == 0) { return s; }
		try {
			return string.Format(s, args);
		} catch (FormatException) {
			// Example: Log("{1}", 5) has one argument, so string.Format throws and the result is
			// "{1} 5".
			return s + " " + string.Join(", ", Array.ConvertAll(args, a => a == null ? "Null" : a.ToString()));
		}
	}
}
