// Stand-in for the Unity engine's asset loading: Resources reads the plain files under
// Assets/Resources, an AssetBundle is a zip of such files, WWW does real HTTP and file:// reads.
// Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	internal static class AssetFiles
	{
		static readonly string[] textExt = { ".txt", ".xml", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml" };

		/// <summary>An asset from a file: a prefab template, a TextAsset or a blank placeholder.</summary>
		public static Object Make(string fileName, byte[] data)
		{
			string ext = Path.GetExtension(fileName).ToLowerInvariant();
			string name = Path.GetFileNameWithoutExtension(fileName);
			if (ext == ".prefab")
			{
				var go = Prefab.Parse(Encoding.UTF8.GetString(data).TrimStart('\uFEFF'));
				return go;
			}
			if (textExt.Contains(ext)) return new TextAsset(name, data);
			// Images, sounds and every other kind of file come back as a blank placeholder, not
			// the Texture2D, AudioClip or other asset Unity gives.
			return new Placeholder(name);
		}
		public static bool Fits(Object o, Type t)
		{
			return t == null || t.IsInstanceOfType(o) || (o is GameObject go && typeof(Component).IsAssignableFrom(t) && go.GetComponent(t) != null);
		}
		public static Object As(Object o, Type t)
		{
			if (o == null || t == null || t.IsInstanceOfType(o)) return o;
			if (o is GameObject go && typeof(Component).IsAssignableFrom(t)) return go.GetComponent(t);
			return null;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			if (!loaded.TryGetValue(path, out var asset))
			{
				string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
				// When several files share the name, the .prefab wins and only then is the type
				// checked, so a TextAsset asked for beside a prefab gives null, unlike Unity.
				string file = Directory.Exists(dir)
					? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f.EndsWith(".prefab") ? 0 : 1).FirstOrDefault()
					: null;
				if (file == null) return null;
				asset = AssetFiles.Make(file, File.ReadAllBytes(file));
				loaded[path] = asset;
			}
			return AssetFiles.As(asset, type);
		}
		public static Object[] LoadAll(string path)
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new Object[0];
			// Only files directly in the folder are loaded; Unity's LoadAll also takes its
			// subfolders.
			return Directory.GetFiles(dir).Select(f => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)))).Where(o => o != null).ToArray();
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
		/// <summary>
		/// Does nothing here; Unity unloads the asset.
		/// </summary>
		public static void UnloadAsset(Object asset) { }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}
	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}

	public class AssetBundle : Object
	{
		readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static AssetBundle CreateFromMemoryImmediate(byte[] data)
		{
			var b = new AssetBundle();
			using (var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
				foreach (var e in zip.Entries)
				{
					if (e.FullName.EndsWith("/")) continue;
					using (var s = e.Open()) using (var m = new MemoryStream()) { s.CopyTo(m); b.entries[e.FullName] = m.ToArray(); }
				}
			return b;
		}
		public static AssetBundleCreateRequest CreateFromMemory(byte[] data)
		{
			// The zip is read before the request is returned, not in the background as in Unity.
			return new AssetBundleCreateRequest { assetBundle = CreateFromMemoryImmediate(data) };
		}
		public static AssetBundle CreateFromFile(string path) { return File.Exists(path) ? CreateFromMemoryImmediate(File.ReadAllBytes(path)) : null; }

		string EntryFor(string name)
		{
			string n = name.Replace('\\', '/');
			return entries.Keys.FirstOrDefault(k => string.Equals(k, n, StringComparison.OrdinalIgnoreCase))
				?? entries.Keys.FirstOrDefault(k => string.Equals(StripExt(k), StripExt(n), StringComparison.OrdinalIgnoreCase))
				?? entries.Keys.FirstOrDefault(k => string.Equals(Path.GetFileNameWithoutExtension(k), Path.GetFileNameWithoutExtension(n), StringComparison.OrdinalIgnoreCase));
		}
		static string StripExt(string p) { string e = Path.GetExtension(p); return e.Length > 0 ? p.Substring(0, p.Length - e.Length) : p; }

		public bool Contains(string name) { return EntryFor(name) != null; }
		public Object LoadAsset(string name) { return LoadAsset(name, null); }
		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
		public Object LoadAsset(string name, Type type)
		{
			string key = EntryFor(name);
			if (key == null) return null;
			if (!assets.TryGetValue(key, out var a)) assets[key] = a = AssetFiles.Make(key, entries[key]);
			return AssetFiles.As(a, type);
		}
		public Object Load(string name) { return LoadAsset(name); }
		public Object Load(string name, Type type) { return LoadAsset(name, type); }
		public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest { asset = LoadAsset(name, type) }; }
		public AssetBundleRequest LoadAssetAsync<T>(string name) { return LoadAssetAsync(name, typeof(T)); }
		public AssetBundleRequest LoadAsync(string name, Type type) { return LoadAssetAsync(name, type); }
		public Object[] LoadAllAssets() { return entries.Keys.Select(k => LoadAsset(k)).ToArray(); }
		public Object[] LoadAll() { return LoadAllAssets(); }
		public string[] GetAllAssetNames() { return entries.Keys.ToArray(); }
		/// <summary>
		/// The first zip entry stands in for the main asset Unity records at build time.
		/// </summary>
		public Object mainAsset { get { return entries.Count > 0 ? LoadAsset(entries.Keys.First()) : null; } }
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (var a in assets.Values) a.destroyed = true;
			assets.Clear(); entries.Clear();
			destroyed = true;
		}
	}

	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		readonly List<(string field, byte[] data, string file, string mime)> files = new List<(string, byte[], string, string)>();
		/// <summary>
		/// The boundary is fixed, where Unity makes a random one for each form.
		/// </summary>
		const string boundary = "----UnityStandInBoundary";

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) { files.Add((fieldName, contents, fileName ?? "file.dat", mimeType ?? "application/octet-stream")); }
		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", files.Count == 0 ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=" + boundary } }; }
		}
		public byte[] data
		{
			get
			{
				if (files.Count == 0)
					return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
				var m = new MemoryStream();
				Action<string> w = s => { var b = Encoding.UTF8.GetBytes(s); m.Write(b, 0, b.Length); };
				foreach (var f in fields) w("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
				foreach (var f in files)
				{
					w("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.field + "\"; filename=\"" + f.file + "\"\r\nContent-Type: " + f.mime + "\r\n\r\n");
					m.Write(f.data, 0, f.data.Length); w("\r\n");
				}
				w("--" + boundary + "--\r\n");
				return m.ToArray();
			}
		}
	}

	public class WWW : IDisposable
	{
		/// <summary>
		/// Requests fail after 60 seconds with the timeout's message as error; Unity's WWW has no
		/// such limit.
		/// </summary>
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
		readonly Task task;
		byte[] result;
		AssetBundle bundle;
		public string url { get; private set; }
		public string error { get; private set; }
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();
		public bool isDone { get { return task == null || task.IsCompleted; } }
		/// <summary>
		/// Progress jumps from 0 to 1 when the request ends, with none of the values between that
		/// Unity reports.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public float uploadProgress { get { return isDone ? 1f : 0f; } }
		public int bytesDownloaded { get { return result?.Length ?? 0; } }

		public WWW(string url) : this(url, null, (Dictionary<string, string>)null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null) { }
		public WWW(string url, byte[] postData, Hashtable headers)
			: this(url, postData, headers?.Cast<DictionaryEntry>().ToDictionary(e => e.Key.ToString(), e => e.Value?.ToString())) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			task = Fetch(url, postData, headers, null);
		}
		WWW(string url, int version)
		{
			this.url = url;
			task = Fetch(url, null, null, CacheFile(url, version));
		}

		internal static string CacheFile(string url, int version)
		{
			string hash = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(url))).ToLowerInvariant();
			return Path.Combine(Caching.Folder, hash + "_" + version);
		}
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, version); }
		/// <summary>
		/// The crc is ignored; Unity rejects a bundle whose CRC does not match.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url, version); }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }

		async Task Fetch(string url, byte[] post, Dictionary<string, string> headers, string cacheFile)
		{
			try
			{
				if (cacheFile != null && File.Exists(cacheFile)) { result = File.ReadAllBytes(cacheFile); return; }
				if (url.StartsWith("file://"))
				{
					string path = Uri.UnescapeDataString(url.Substring(7));
					if (File.Exists(path)) result = await File.ReadAllBytesAsync(path);
					else error = "Couldn't open file " + path;
				}
				else
				{
					var req = new HttpRequestMessage(post == null ? HttpMethod.Get : HttpMethod.Post, url);
					string contentType = null;
					if (headers != null)
						foreach (var h in headers)
						{
							if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
							else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					if (post != null)
					{
						req.Content = new ByteArrayContent(post);
						req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
					}
					using (var resp = await http.SendAsync(req))
					{
						result = await resp.Content.ReadAsByteArrayAsync();
						var hs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						hs["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
						foreach (var h in resp.Headers.Concat(resp.Content.Headers)) hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						responseHeaders = hs;
						if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					}
				}
				if (cacheFile != null && error == null && result != null)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(cacheFile));
					File.WriteAllBytes(cacheFile, result);
				}
			}
			catch (Exception e) { error = e.Message; }
		}

		public byte[] bytes { get { return isDone ? result ?? new byte[0] : null; } }
		public string text { get { return isDone && result != null ? Encoding.UTF8.GetString(result).TrimStart('\uFEFF') : ""; } }
		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && isDone && error == null && result != null)
				{
					try { bundle = AssetBundle.CreateFromMemoryImmediate(result); }
					catch (InvalidDataException) { Debug.LogError("WWW: " + url + " is not an asset bundle"); }
				}
				return bundle;
			}
		}
		/// <summary>
		/// Does nothing: the request runs to its end, whereas Unity's Dispose aborts it.
		/// </summary>
		public void Dispose() { }
	}
}
