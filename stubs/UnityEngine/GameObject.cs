// Stand-in for the Unity engine (GameObject): hierarchy, components, activation, Find and
// SendMessage/BroadcastMessage by reflection. Not Unity itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool dontDestroy;
		internal bool isAsset;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			isAsset = EngineLoop.buildingAsset;
			components.Add(new Transform { gameObjectRef = this });
			if (!isAsset) EngineLoop.Register(this);
			foreach (var t in types) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get { return !isAsset && !destroyed && selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		internal bool activeChain { get { return !destroyed && selfActive && (transform.parent == null || transform.parent.gameObject.activeChain); } }
		[Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		/// <summary>
		/// Only compares the strings, so a tag that was never defined just gives false here, while
		/// Unity reports an error for it.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			var before = EngineLoop.ActiveBehaviours(this);
			selfActive = value;
			EngineLoop.ActivationChanged(this, before);
		}
		[Obsolete] public void SetActiveRecursively(bool value)
		{
			foreach (var t in transform.AllDescendants()) t.gameObject.selfActive = value;
			SetActive(value);
		}

		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			c.gameObjectRef = this;
			components.Add(c);
			if (c is Behaviour b && activeInHierarchy) EngineLoop.Wake(b);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(EngineLoop.FindType(className)); }

		public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c) && c); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string className)
		{
			return components.FirstOrDefault(c => c && c.GetType().Name == className);
		}
		public Component[] GetComponents(Type t) { return components.Where(c => t.IsInstanceOfType(c) && c).ToArray(); }
		public T[] GetComponents<T>() { return components.OfType<T>().Where(c => (c as Object)).ToArray(); }

		public Component GetComponentInChildren(Type t) { return GetComponentInChildren(t, false); }
		public Component GetComponentInChildren(Type t, bool includeInactive)
		{
			return GetComponentsInChildren(t, includeInactive).FirstOrDefault();
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component[] GetComponentsInChildren(Type t) { return GetComponentsInChildren(t, false); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive)
		{
			var res = new List<Component>();
			foreach (var tr in transform.SelfAndDescendants(includeInactive))
				res.AddRange(tr.gameObject.GetComponents(t));
			return res.ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		}
		public Component GetComponentInParent(Type t)
		{
			for (Transform tr = transform; tr != null; tr = tr.parent)
			{
				var c = tr.gameObject.GetComponent(t);
				if (c != null && tr.gameObject.activeInHierarchy) return c;
			}
			return null;
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int cut = path.IndexOf('/');
				string rootName = cut < 0 ? path : path.Substring(0, cut);
				foreach (var root in EngineLoop.SceneObjects().Where(g => g.transform.parent == null && g.name == rootName && g.activeInHierarchy))
				{
					if (cut < 0) return root;
					var t = root.transform.Find(path.Substring(cut + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return EngineLoop.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// A tag that is not defined gives null in this stub (and an empty array in
		/// FindGameObjectsWithTag), unlike Unity, which throws a UnityException.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return EngineLoop.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineLoop.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
		/// <summary>
		/// Creates an empty object named after the primitive, such as "Cube", with only its
		/// Transform; Unity also adds a mesh filter, a renderer and a collider.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type) { return new GameObject(type.ToString()); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb && mb) received |= EngineLoop.CallMessage(mb, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (var tr in transform.SelfAndDescendants(false).ToArray())
				foreach (var c in tr.gameObject.components.ToArray())
					if (c is MonoBehaviour mb && mb) received |= EngineLoop.CallMessage(mb, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver! (" + name + ")");
		}
		/// <summary>
		/// The options argument is ignored: each level is sent with DontRequireReceiver, so no
		/// error is logged when nothing receives the message, unlike Unity with RequireReceiver.
		/// </summary>
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			for (Transform tr = transform; tr != null; tr = tr.parent) tr.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	public class Component : Object
	{
		internal GameObject gameObjectRef;
		public GameObject gameObject { get { return gameObjectRef; } }
		public Transform transform { get { return gameObjectRef?.transform; } }
		public override string name { get { return gameObjectRef?.name; } set { if (gameObjectRef != null) gameObjectRef.name = value; } }
		public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }
		public bool CompareTag(string t) { return gameObjectRef.tag == t; }

		public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string className) { return gameObject.GetComponent(className); }
		public Component[] GetComponents(Type t) { return gameObject.GetComponents(t); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public Component GetComponentInChildren(Type t) { return gameObject.GetComponentInChildren(t); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type t) { return gameObject.GetComponentsInChildren(t); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return gameObject.GetComponentsInChildren(t, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component GetComponentInParent(Type t) { return gameObject.GetComponentInParent(t); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions o) { gameObject.SendMessage(methodName, value, o); }
		public void SendMessage(string methodName, SendMessageOptions o) { gameObject.SendMessage(methodName, o); }
		public void BroadcastMessage(string methodName) { gameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { gameObject.BroadcastMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions o) { gameObject.BroadcastMessage(methodName, value, o); }
		public void BroadcastMessage(string methodName, SendMessageOptions o) { gameObject.BroadcastMessage(methodName, o); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true, awoken, started, onEnabled;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (gameObject != null && gameObject.activeInHierarchy)
				{
					if (value) EngineLoop.Wake(this); else EngineLoop.Disable(this);
				}
			}
		}
		public bool isActiveAndEnabled { get { return enabledFlag && gameObject != null && gameObject.activeInHierarchy; } }
	}
}
