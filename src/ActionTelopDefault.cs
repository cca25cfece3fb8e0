/*
 * Static name-keyed table of telop objects. Add overwrites an existing name, and nothing here
 * removes entries.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// テロップのオブジェクトを名前で持つ(LPDTelop が登録する)。同じ名前は後のものに替わる
/// </summary>
public static class ActionTelopDefault
{
	public static Dictionary<string, GameObject> telops = new Dictionary<string, GameObject> ();

	public static void Add (string name, GameObject telop)
	{
		telops [name] = telop;
	}
}
