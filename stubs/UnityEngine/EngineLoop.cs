// Stand-in for the Unity engine's player loop. Non-Unity entry for the host and tests:
// PlayScene0, Frame, RunUntil. It runs Awake/OnEnable/Start/Update/LateUpdate, coroutines, Invoke,
// the end-of-frame Destroy and level loads, all on the calling thread. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>What scene 0 holds: the host sets it, PlayScene0 and Application.LoadLevel(0) run it.</summary>
		public static Action Scene0;
		/// <summary>Frames run by RunUntil sleep this long, so that the machine idles between frames.</summary>
		public static int SleepMilliseconds = 1;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static bool buildingAsset;
		internal static int levelToLoad = -1;
		internal static string additiveToLoad;
		static readonly Stopwatch clock = Stopwatch.StartNew();

		internal class InvokeEntry
		{
			public MonoBehaviour owner; public string methodName; public float at, repeat; public Action action;
		}

		internal static float Now { get { return (float)clock.Elapsed.TotalSeconds; } }

		/// <summary>Destroys everything (DontDestroyOnLoad too) and plays scene 0.</summary>
		public static void PlayScene0()
		{
			foreach (var go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
			Scene0?.Invoke();
		}

		/// <summary>
		/// No FixedUpdate, OnGUI or physics step runs in these frames, unlike Unity's player loop.
		/// </summary>
		public static void Frame()
		{
			Time.Tick(Now);
			var behaviours = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in behaviours)
				if (b && !b.started && b.enabledFlag && b.gameObject.activeInHierarchy) { b.started = true; CallMessage(b, "Start", null); }
			foreach (var b in behaviours)
				if (b && b.started && b.enabledFlag && b.gameObject.activeInHierarchy) CallMessage(b, "Update", null);
			foreach (var inv in invokes.Where(i => i.at <= Time.time).ToList())
			{
				if (inv.repeat >= 0f) inv.at += Math.Max(inv.repeat, 0.0001f); else invokes.Remove(inv);
				if (inv.action != null) Guard(inv.action);
				else if (inv.owner) CallMessage(inv.owner, inv.methodName, null);
			}
			foreach (var co in coroutines.ToList())
				if (!co.done && !(co.waitFor is WaitForEndOfFrame) && Ready(co)) Step(co);
			foreach (var b in behaviours)
				if (b && b.started && b.enabledFlag && b.gameObject.activeInHierarchy) CallMessage(b, "LateUpdate", null);
			foreach (var co in coroutines.ToList())
				if (!co.done && co.waitFor is WaitForEndOfFrame) Step(co);
			coroutines.RemoveAll(c => c.done);
			while (destroyQueue.Count > 0)
			{
				var list = destroyQueue.ToList(); destroyQueue.Clear();
				foreach (var o in list) DestroyNow(o);
			}
			if (levelToLoad >= 0)
			{
				levelToLoad = -1;
				foreach (var go in objects.ToArray()) if (go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
				// Whatever level index was asked for, scene 0 is what gets built again, as the
				// only scene known here.
				Scene0?.Invoke();
			}
		}

		/// <summary>Runs frames until the condition holds (true) or the time runs out (false).</summary>
		public static bool RunUntil(Func<bool> condition, float timeoutSeconds)
		{
			float end = Now + timeoutSeconds;
			while (true)
			{
				if (condition()) return true;
				if (Now > end) return false;
				Frame();
				if (SleepMilliseconds > 0) System.Threading.Thread.Sleep(SleepMilliseconds);
			}
		}

		/// <summary>Sends OnApplicationPause to every MonoBehaviour of the active objects, as Unity does.</summary>
		public static void SendApplicationPause(bool paused)
		{
			foreach (var b in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				if (b) CallMessage(b, "OnApplicationPause", paused);
		}

		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => g).ToList(); }

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Delay(float t, Action a) { invokes.Add(new InvokeEntry { at = Time.time + t, repeat = -1f, action = a }); }
		internal static void AddInvoke(MonoBehaviour mb, string name, float t, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = mb, methodName = name, at = Time.time + t, repeat = repeat });
		}

		// ---- life cycle ----
		internal static List<Behaviour> ActiveBehaviours(GameObject go)
		{
			return go.transform.SelfAndDescendants(true).Where(t => t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.components.OfType<Behaviour>()).ToList();
		}
		internal static void ActivationChanged(GameObject go, List<Behaviour> before)
		{
			var after = ActiveBehaviours(go);
			foreach (var b in before.Except(after)) { if (b.enabledFlag) Disable(b); StopCoroutines(c => c.owner == b); }
			foreach (var b in after.Except(before)) if (b.enabledFlag || !b.awoken) Wake(b);
		}
		internal static void Wake(Behaviour b)
		{
			if (!b.awoken) { b.awoken = true; CallMessage(b, "Awake", null); }
			if (b && b.enabledFlag && !b.onEnabled && b.gameObject.activeInHierarchy) { b.onEnabled = true; CallMessage(b, "OnEnable", null); }
		}
		internal static void Disable(Behaviour b)
		{
			if (!b.onEnabled) return;
			b.onEnabled = false;
			CallMessage(b, "OnDisable", null);
		}
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (var c in go.transform.children.ToArray()) DestroyNow(c.gameObject);
				foreach (var c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				go.destroyed = true;
				go.transform.destroyed = true;
				if (go.transform.parentRef != null) go.transform.parentRef.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c is Behaviour b)
				{
					if (b.onEnabled) Disable(b);
					StopCoroutines(co => co.owner == b);
					invokes.RemoveAll(i => i.owner == b);
					if (b.awoken) CallMessage(b, "OnDestroy", null);
				}
				c.destroyed = true;
				c.gameObjectRef?.components.Remove(c);
			}
			else o.destroyed = true;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			if (routine == null) { co.done = true; return co; }
			coroutines.Add(co);
			Step(co);
			return co;
		}
		internal static void StopCoroutines(Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines.Where(which).ToList()) Stop(c);
		}
		static void Stop(Coroutine c)
		{
			c.done = true;
			if (c.child != null) Stop(c.child);
		}
		static bool Ready(Coroutine co)
		{
			object w = co.waitFor;
			if (w == null) return Time.frameCount > co.waitFrame;
			if (w is WaitForSeconds) return Time.time >= co.waitUntil;
			if (w is Coroutine c) return c.done;
			if (w is WWW www) return www.isDone;
			if (w is AsyncOperation op) return op.isDone;
			return Time.frameCount > co.waitFrame;
		}
		static void Step(Coroutine co)
		{
			if (co.owner == null || (co.owner.gameObject != null && !co.owner.gameObject.activeInHierarchy)) { co.done = true; return; }
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more || co.done) { co.done = true; co.child = null; return; }
			object cur = co.routine.Current;
			co.waitFrame = Time.frameCount;
			co.child = null;
			if (cur is IEnumerator nested)
			{
				co.child = StartCoroutine(co.owner, nested, null);
				cur = co.child;
			}
			if (cur is WaitForSeconds ws) co.waitUntil = Time.time + ws.seconds;
			co.waitFor = cur is YieldInstruction || cur is WWW || cur is AsyncOperation ? cur : null;
		}

		// ---- reflection ----
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo FindMethod(Type t, string name, object arg)
		{
			var key = (t, name);
			if (methods.TryGetValue(key, out var m)) return m;
			for (Type x = t; x != null && m == null; x = x.BaseType)
				m = x.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(mi => mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition)
					.OrderBy(mi => mi.GetParameters().Length).FirstOrDefault();
			methods[key] = m;
			return m;
		}
		/// <summary>Calls a message method (private or inherited) with no argument or one; an
		/// IEnumerator result runs as a coroutine, as Unity does for Start and SendMessage.</summary>
		internal static bool CallMessage(Behaviour target, string name, object arg)
		{
			var m = FindMethod(target.GetType(), name, arg);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
			if (args != null && arg == null && m.GetParameters()[0].ParameterType.IsValueType)
				args[0] = Activator.CreateInstance(m.GetParameters()[0].ParameterType);
			try
			{
				object r = m.Invoke(m.IsStatic ? null : target, args);
				// Any message here, Awake and Update included, becomes a coroutine when it returns
				// an IEnumerator; Unity does this only for Start and a few others.
				if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, null);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}
		static void Guard(Action a) { try { a(); } catch (Exception e) { Debug.LogException(e); } }

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		/// <summary>A class by its simple (or full) name, across the loaded assemblies.</summary>
		public static Type FindType(string name)
		{
			if (types.TryGetValue(name, out var t)) return t;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] all;
				try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
				t = all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault(x => x.Name == name && !x.IsNested);
				if (t != null) break;
			}
			types[name] = t;
			return t;
		}
	}
}
