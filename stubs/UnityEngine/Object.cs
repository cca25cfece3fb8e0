// Stand-in for the Unity engine (UnityEngine.Object): names, Unity's "fake null" for destroyed
// objects, Destroy at the end of the frame, DontDestroyOnLoad and Instantiate. Not Unity itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName;

		public virtual string name { get { return objName; } set { objName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return destroyed ? "null" : name + " (" + GetType().Name + ")"; }
		public int GetInstanceID() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			if (t > 0f) { EngineLoop.Delay(t, () => Destroy(obj)); return; }
			EngineLoop.destroyQueue.Add(obj);
		}
		public static void DestroyImmediate(Object obj) { if (obj) EngineLoop.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// Marks the root of the whole hierarchy, so a child object keeps its root alive; Unity
			// applies DontDestroyOnLoad only to root objects and warns otherwise.
			if (go != null) go.transform.root.gameObject.dontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type t)
		{
			var res = new List<Object>();
			foreach (var go in EngineLoop.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (t.IsAssignableFrom(typeof(GameObject))) res.Add(go);
				foreach (var c in go.components) if (t.IsInstanceOfType(c)) res.Add(c);
			}
			return res.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null) { go.transform.position = position; go.transform.rotation = rotation; }
			return o;
		}
		public static Object Instantiate(Object original)
		{
			if (original is GameObject g) return Prefab.Clone(g, null);
			if (original is Component c)
			{
				GameObject copy = Prefab.Clone(c.gameObject, null);
				int idx = c.gameObject.components.IndexOf(c);
				return copy.components[idx];
			}
			// Gives back the same instance rather than a copy, unlike Unity, which clones these
			// too.
			if (original is ScriptableObject || original is TextAsset)
				return original;
			throw new ArgumentException("Instantiate: unsupported " + original);
		}
	}
}
