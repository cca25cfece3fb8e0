/*
 * Reflection helpers that build objects from a type name, read the calling method's name off the
 * stack, and copy or set members by name. convertRefrection passes each readable member to
 * setValue. setValue converts strings through convertString (bool, enum, Vector4, else Convert)
 * and returns false after logging a failed conversion.
 */
using UnityEngine;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;

/// <summary>
/// リフレクションの補助(型名からの生成、呼び出し元の名前、同名メンバーのコピー、文字列からの値変換)
/// </summary>
public static class MyRefretion
{
	/// <summary>
	/// 型名(グローバル名前空間ならクラス名)から生成する。見つからない時は null
	/// </summary>
	public static T createInstance<T>(string typeName, object[] args) where T : class
	{
		// Every loaded assembly is searched and the first match taken, so types outside the global
		// namespace need their full name; a type not assignable to T counts as missing.
		Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(c => c != null);
		if (t == null || !typeof(T).IsAssignableFrom(t)) {
			Debug.LogError("! missing class ...{0} as {1}", typeName, typeof(T));
			return null;
		}
		return Activator.CreateInstance(t, args) as T;
	}

	// depth 0 は呼び出し元のメソッド
	public static string className(int depth)
	{
		// The +1 skips this helper's own frame, so depth 0 names the method that called className.
		MethodBase m = new StackFrame(depth + 1).GetMethod();
		return (m != null && m.DeclaringType != null) ? m.DeclaringType.Name : string.Empty;
	}
	public static string methodName(int depth)
	{
		MethodBase m = new StackFrame(depth + 1).GetMethod();
		return (m != null) ? m.Name : string.Empty;
	}

	/// <summary>
	/// from の公開フィールドとプロパティを to の同名メンバーへコピーする。型の合わないものは飛ばす
	/// </summary>
	public static void convertRefrection<TTo, TFrom>(ref TTo to, TFrom from)
	{
		if (from == null || to == null) { return; }
		// Copies only public instance members of the declared type TFrom, not the runtime type.
		foreach (MemberInfo m in typeof(TFrom).GetMembers(BindingFlags.Public | BindingFlags.Instance)) {
			if (m is FieldInfo) {
				setValue(to, m.Name, (m as FieldInfo).GetValue(from));
			} else if (m is PropertyInfo && (m as PropertyInfo).CanRead && (m as PropertyInfo).GetIndexParameters().Length == 0) {
				setValue(to, m.Name, (m as PropertyInfo).GetValue(from, null));
			}
		}
	}

	/// <summary>
	/// 名前のプロパティ(またはフィールド)に値を入れる。文字列はメンバーの型へ変換する ("1"/"true" は bool)
	/// </summary>
	public static bool setValue(object target, string name, object value)
	{
		PropertyInfo p = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
		FieldInfo f = (p == null) ? target.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance) : null;
		// A property wins over a field; a read-only property leaves t null, so setValue returns
		// false without trying a same-named field.
		Type t = (p != null && p.CanWrite) ? p.PropertyType : (f != null) ? f.FieldType : null;
		if (t == null) { return false; }
		try {
			// Strings are converted only for non-string targets; for example, "1" into a bool
			// member becomes true.
			object v = (value is string && t != typeof(string)) ? convertString((string)value, t) : value;
			if (v != null && !t.IsInstanceOfType(v)) { v = Convert.ChangeType(v, t, CultureInfo.InvariantCulture); }
			if (p != null) { p.SetValue(target, v, null); } else { f.SetValue(target, v); }
			return true;
		} catch (Exception e) {
			Debug.LogWarning("! convert ...{0}.{1} = {2}\n{3}", target.GetType(), name, value, e.Message);
			return false;
		}
	}

	static object convertString(string s, Type t)
	{
		// Anything other than "1" or "true" in any case is false, including "0" and "yes".
		if (t == typeof(bool)) { return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase); }
		if (t.IsEnum) { return Enum.Parse(t, s, true); }
		if (t == typeof(Vector4)) { return convertVector4(s); }
		return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// "a,b,c,d" を Vector4 に。足りない値は 0
	/// </summary>
	public static Vector4 convertVector4(string s)
	{
		// Padding with four zeros makes "1,2" give (1,2,0,0); values past four are ignored, and a
		// non-number throws.
		float[] v = s.Split(',').Select(c => float.Parse(c.Trim(), CultureInfo.InvariantCulture)).Concat(new float[4]).ToArray();
		return new Vector4(v[0], v[1], v[2], v[3]);
	}

	public static PropertyInfo GetProperty<T>(T obj, string name)
	{
		return typeof(T).GetProperty(name);
	}
}
