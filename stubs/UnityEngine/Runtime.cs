// Stand-in for the Unity engine's runtime services: Debug, Time, Application, PlayerPrefs, Screen,
// SystemInfo, LayerMask, Camera, Profiler, Caching, the attributes, TextAsset, ScriptableObject and
// the Android bridge (never reached on this standalone player). Not Unity itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { Japanese = 22, English = 10, Unknown = 42 }

	public static class Debug
	{
		/// <summary>
		/// Always true here; Unity reports true only in development builds and the editor.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception e) { Write("Exception: ", e); }
		public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
		public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
		public static void LogWarningFormat(string format, params object[] args) { Write("Warning: ", string.Format(format, args)); }
		/// <summary>
		/// Does nothing; in the Unity editor this pauses play mode.
		/// </summary>
		public static void Break() { }
		/// <summary>Where the log lines go; the host and tests may replace it.</summary>
		public static Action<string> output = line => Console.Error.WriteLine(line);
		static void Write(string kind, object message) { output?.Invoke(kind + (message ?? "Null")); }
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// The unscaled values are the same as time and deltaTime here, whereas Unity keeps them
		/// free of timeScale.
		/// </summary>
		public static float unscaledTime { get { return time; } }
		public static float unscaledDeltaTime { get { return deltaTime; } }
		public static float timeScale = 1f;
		public static float realtimeSinceStartup { get { return EngineLoop.Now; } }
		public static int frameCount { get; private set; }
		/// <summary>
		/// Counts from startup and is never reset by a level load, unlike Unity.
		/// </summary>
		public static float timeSinceLevelLoad { get { return time; } }
		public static float fixedDeltaTime = 0.02f;
		internal static void Tick(float now) { deltaTime = now - time; time = now; frameCount++; }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return false; } }
		public static bool runInBackground = true;
		public static int targetFrameRate = 30;
		public static string version = "1.0.0";
		public static string bundleIdentifier = "";
		public static string unityVersion { get { return "4.6.0"; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		/// <summary>The game's files: the Assets folder copied beside the program.</summary>
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Assets"); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		/// <summary>The saved data; the host points it at its --data folder.</summary>
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataFolder); return dataFolder; }
			set { dataFolder = value; PlayerPrefs.Reload(); }
		}
		static string dataFolder = Path.Combine(Path.GetTempPath(), "game-player-data");
		public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "tmp"); } }
		public static int loadedLevel { get { return 0; } }
		public static string loadedLevelName { get; private set; } = "scene0";
		/// <summary>The URLs the game asked the system to open, newest last.</summary>
		public static readonly List<string> openedURLs = new List<string>();

		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL: " + url); }
		/// <summary>
		/// Only logs; the player keeps running, unlike Unity, which closes it.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); }
		public static void LoadLevel(int index) { EngineLoop.levelToLoad = index; }
		public static void LoadLevel(string name) { LoadLevelAsync(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return LoadScene(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return LoadScene(name, true); }
		public static void LoadLevelAdditive(string name) { LoadScene(name, true); }
		/// <summary>Scenes are not written: a scene named here is the prefab Resources/Scenes/name, if there is one.</summary>
		static AsyncOperation LoadScene(string name, bool additive)
		{
			if (name == "0" || name == loadedLevelName) { EngineLoop.levelToLoad = 0; return new AsyncOperation(); }
			// The additive flag is not read, so a non-additive load leaves the current objects in
			// place, whereas Unity unloads them.
			var prefab = Resources.Load("Scenes/" + name) as GameObject;
			if (prefab == null) Debug.LogWarning("Scene '" + name + "' is not in this player");
			else { var go = (GameObject)Object.Instantiate(prefab); go.name = prefab.name; }
			return new AsyncOperation();
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		internal static void Reload() { values = null; }
		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
				return values;
			}
		}
		/// <summary>
		/// Every set writes the whole file at once; Unity keeps changes in memory until Save or
		/// quit.
		/// </summary>
		static void Set(string key, object v) { Values[key] = JsonSerializer.SerializeToElement(v); Save(); }
		public static void SetInt(string key, int v) { Set(key, v); }
		public static void SetFloat(string key, float v) { Set(key, v); }
		public static void SetString(string key, string v) { Set(key, v); }
		public static int GetInt(string key, int def = 0) { return Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number ? (int)e.GetDouble() : def; }
		public static float GetFloat(string key, float def = 0f) { return Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number ? (float)e.GetDouble() : def; }
		public static string GetString(string key, string def = "") { return Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.String ? e.GetString() : def; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 1136;
		public static float dpi = 326f;
		public static bool fullScreen;
		public static int sleepTimeout;
	}

	public static class SystemInfo
	{
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
		public static int graphicsMemorySize { get { return 0; } }
		public static string deviceUniqueIdentifier { get { return "standalone-" + Environment.MachineName; } }
		public static string deviceModel { get { return "Standalone"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	public static class Profiler
	{
		public static uint usedHeapSize { get { return (uint)GC.GetTotalMemory(false); } }
	}

	public struct LayerMask
	{
		public int value;
		/// <summary>The project's layers: Unity's built-in ones, then each new name as it is asked for.</summary>
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string name)
		{
			if (string.IsNullOrEmpty(name)) return -1;
			// An unknown name is added as a new layer while there are fewer than 32, so only a
			// null or empty name gives -1; Unity gives -1 for any name that is not defined.
			if (!names.Contains(name) && names.Count < 32) names.Add(name);
			return names.IndexOf(name);
		}
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Count ? names[layer] : ""; }
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public float orthographicSize = 1f;
		public bool orthographic = true;
		/// <summary>
		/// The first Camera FindObjectOfType returns, with no check of the MainCamera tag that
		/// Unity makes.
		/// </summary>
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
		/// <summary>
		/// A plain shift by half the screen size, ignoring the camera's position, orthographicSize
		/// and projection, which Unity uses; on the 640 by 1136 screen the world origin maps to
		/// (320, 568).
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, p.z); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z); }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
		public static int expirationDelay = 150 * 24 * 3600;
		public static long maximumAvailableDiskSpace = long.MaxValue;
		public static long spaceOccupied
		{
			get { var d = new DirectoryInfo(Folder); return d.Exists ? d.EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length) : 0; }
		}
		internal static string Folder { get { return Path.Combine(Application.persistentDataPath, "Caching"); } }
		public static bool CleanCache()
		{
			if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
			return true;
		}
		public static bool IsVersionCached(string url, int version) { return File.Exists(WWW.CacheFile(url, version)); }
	}

	public class TextAsset : Object
	{
		internal byte[] data;
		public TextAsset() { }
		internal TextAsset(string name, byte[] data) { this.name = name; this.data = data; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(data ?? new byte[0]).TrimStart('\uFEFF'); } }
		public byte[] bytes { get { return data; } }
		public override string ToString() { return text; }
	}

	/// <summary>Art the code only hands around (sprites, textures, materials, clips): a named blank.</summary>
	public class Placeholder : Object
	{
		internal Placeholder(string name) { this.name = name; }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type t) { var o = (ScriptableObject)Activator.CreateInstance(t, true); o.name = t.Name; return o; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	/// <summary>
	/// The bounds are discarded; Unity's attribute keeps them as min and max.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public sealed class Range : Attribute { public Range(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class Header : Attribute { public Header(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class Tooltip : Attribute { public Tooltip(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class Multiline : Attribute { public Multiline() { } public Multiline(int lines) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextArea : Attribute { public TextArea() { } public TextArea(int min, int max) { } }

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { throw new PlatformNotSupportedException("Android only"); }
		protected AndroidJavaObject() { }
		public void Call(string methodName, params object[] args) { throw new PlatformNotSupportedException("Android only"); }
		public T Call<T>(string methodName, params object[] args) { throw new PlatformNotSupportedException("Android only"); }
		public T Get<T>(string fieldName) { throw new PlatformNotSupportedException("Android only"); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { throw new PlatformNotSupportedException("Android only"); }
		public void CallStatic(string methodName, params object[] args) { throw new PlatformNotSupportedException("Android only"); }
		public T CallStatic<T>(string methodName, params object[] args) { throw new PlatformNotSupportedException("Android only"); }
		public T GetStatic<T>(string fieldName) { throw new PlatformNotSupportedException("Android only"); }
	}
}
