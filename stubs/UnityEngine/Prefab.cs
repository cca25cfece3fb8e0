// Stand-in for the Unity engine's prefabs: reads the plain prefab description (an XML tree of
// GameObject and Component elements, attributes setting fields by name) into a template, and copies
// a hierarchy with its components for Instantiate. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine
{
	internal static class Prefab
	{
		const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>A template (not in the scene) from a prefab description.</summary>
		public static GameObject Parse(string xml)
		{
			var doc = XDocument.Parse(xml);
			var links = new List<Action<GameObject>>();
			bool old = EngineLoop.buildingAsset;
			EngineLoop.buildingAsset = true;
			try
			{
				GameObject root = Build(doc.Root, null, links);
				foreach (var l in links) l(root);
				return root;
			}
			finally { EngineLoop.buildingAsset = old; }
		}

		static GameObject Build(XElement e, Transform parent, List<Action<GameObject>> links)
		{
			var go = new GameObject((string)e.Attribute("name") ?? "GameObject");
			if (parent != null) go.transform.SetParent(parent, false);
			go.selfActive = (string)e.Attribute("active") != "false";
			if (e.Attribute("layer") != null) go.layer = int.TryParse((string)e.Attribute("layer"), out int l) ? l : LayerMask.NameToLayer((string)e.Attribute("layer"));
			if (e.Attribute("tag") != null) go.tag = (string)e.Attribute("tag");
			foreach (var c in e.Elements())
			{
				if (c.Name.LocalName == "GameObject") { Build(c, go.transform, links); continue; }
				if (c.Name.LocalName != "Component") continue;
				string typeName = (string)c.Attribute("type");
				Component comp;
				if (typeName == "Transform") comp = go.transform;
				else
				{
					Type t = EngineLoop.FindType(typeName);
					if (t == null) { Debug.LogError("Prefab: no component type " + typeName); continue; }
					comp = go.AddComponent(t);
				}
				foreach (var a in c.Attributes())
				{
					if (a.Name.LocalName == "type") continue;
					string member = a.Name.LocalName, value = a.Value;
					if (member == "enabled" && comp is Behaviour b) { b.enabledFlag = value != "false"; continue; }
					Type mt = MemberType(comp.GetType(), member);
					if (mt == null) { Debug.LogError("Prefab: " + typeName + " has no member " + member); continue; }
					if (IsObjectRef(mt)) links.Add(root => SetMember(comp, member, Resolve(root, value, mt)));
					else SetMember(comp, member, Convert(value, mt));
				}
			}
			return go;
		}

		static bool IsObjectRef(Type t)
		{
			Type el = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : t;
			return typeof(Object).IsAssignableFrom(el);
		}
		static object Resolve(GameObject root, string value, Type t)
		{
			if (t.IsArray || t.IsGenericType)
			{
				Type el = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var items = value.Split(';').Where(s => s.Length > 0).Select(s => Resolve(root, s, el)).ToList();
				var arr = Array.CreateInstance(el, items.Count);
				for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
				return t.IsArray ? arr : Activator.CreateInstance(t, arr);
			}
			Object found;
			if (value.StartsWith("res:")) found = Resources.Load(value.Substring(4));
			else
			{
				Transform tr = value == "." || value == "" ? root.transform : root.transform.Find(value);
				if (tr == null) { Debug.LogError("Prefab: no object at " + value); return null; }
				found = t == typeof(GameObject) ? tr.gameObject : t.IsAssignableFrom(typeof(Transform)) ? (Object)tr : tr.gameObject.GetComponent(t);
			}
			return found != null && t.IsInstanceOfType(found) ? found : null;
		}

		static Type MemberType(Type t, string name)
		{
			for (Type x = t; x != null; x = x.BaseType)
			{
				var f = x.GetField(name, Inst | BindingFlags.DeclaredOnly);
				if (f != null) return f.FieldType;
				var p = x.GetProperty(name, Inst | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) return p.PropertyType;
			}
			return null;
		}
		static void SetMember(object target, string name, object value)
		{
			for (Type x = target.GetType(); x != null; x = x.BaseType)
			{
				var f = x.GetField(name, Inst | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(target, value); return; }
				var p = x.GetProperty(name, Inst | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) { p.SetValue(target, value); return; }
			}
		}
		internal static object Convert(string s, Type t)
		{
			if (t == typeof(string)) return s;
			if (t.IsEnum) return Enum.Parse(t, s, true);
			if (t == typeof(bool)) return s == "true" || s == "1";
			if (t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Color) || t == typeof(Vector4))
			{
				float[] v = s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).Concat(new float[4]).ToArray();
				if (t == typeof(Vector3)) return new Vector3(v[0], v[1], v[2]);
				if (t == typeof(Vector2)) return new Vector2(v[0], v[1]);
				if (t == typeof(Vector4)) return new Vector4(v[0], v[1], v[2], v[3]);
				return new Color(v[0], v[1], v[2], s.Split(',').Length > 3 ? v[3] : 1f);
			}
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type el = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var parts = s.Split(';').Where(x => x.Length > 0).Select(x => Convert(x, el)).ToList();
				var arr = Array.CreateInstance(el, parts.Count);
				for (int i = 0; i < parts.Count; i++) arr.SetValue(parts[i], i);
				return t.IsArray ? arr : Activator.CreateInstance(t, arr);
			}
			return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
		}

		// ---- Instantiate ----
		public static GameObject Clone(GameObject original, Transform parent)
		{
			var map = new Dictionary<Object, Object>();
			bool old = EngineLoop.buildingAsset;
			EngineLoop.buildingAsset = true;
			GameObject copy;
			try { copy = CopyTree(original, map); }
			finally { EngineLoop.buildingAsset = old; }
			foreach (var pair in map.ToList())
				if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map);
			copy.name = original.name + "(Clone)";
			foreach (var t in copy.transform.SelfAndDescendants(true)) { t.gameObject.isAsset = old; if (!old) EngineLoop.Register(t.gameObject); }
			if (parent != null) copy.transform.SetParent(parent, false);
			if (!old)
				foreach (var b in EngineLoop.ActiveBehaviours(copy)) if (b && b.gameObject.activeInHierarchy) EngineLoop.Wake(b);
			return copy;
		}
		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
			go.selfActive = src.selfActive;
			map[src] = go; map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localRotation = src.transform.localRotation;
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObjectRef = go;
				if (c is Behaviour b) ((Behaviour)nc).enabledFlag = b.enabledFlag;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (var child in src.transform.children)
			{
				var cc = CopyTree(child.gameObject, map);
				cc.transform.parentRef = go.transform;
				go.transform.children.Add(cc.transform);
			}
			return go;
		}
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type x = src.GetType(); x != null && x != typeof(MonoBehaviour) && x != typeof(Behaviour) && x != typeof(Component); x = x.BaseType)
				foreach (var f in x.GetFields(Inst | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
		}
		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var i in (IList)v) nl.Add(CopyValue(i, map));
				return nl;
			}
			// Every field of a nested serializable class is copied here, private ones included,
			// unless it is readonly or a delegate; Unity copies only its public and
			// [SerializeField] fields and leaves the rest at their initial values.
			if (t.IsSerializable && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object n = Activator.CreateInstance(t);
				for (Type x = t; x != null && x != typeof(object); x = x.BaseType)
					foreach (var f in x.GetFields(Inst | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(n, CopyValue(f.GetValue(v), map));
				return n;
			}
			// Any other reference-type value is returned as is, so the clone shares the object
			// with the original; Unity does not serialize a field whose class lacks
			// [Serializable], so its clone keeps that field's initial value instead.
			return v;
		}
	}
}
