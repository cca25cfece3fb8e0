// Part of the game-server stand-in (not the real server): files of <root>/Data, master data read
// from them, and asset bundles zipped from <root>/AssetBundles/<bundle>.
using System;
using System.IO;
using System.IO.Compression;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Files
	{
		/// <summary>The full path of Data/<relative>, or null if absent or outside Data.</summary>
		public static string DataFile(Server server, string relative)
		{
			return Inside(server.DataDir, relative, false);
		}

		/// <summary>The bundle folder zipped (entries named by their path inside it), or null.</summary>
		public static byte[] BundleZip(Server server, string bundle)
		{
			if (string.IsNullOrEmpty(bundle) || bundle.Contains('/') || bundle.Contains('\\')) return null;
			string dir = Inside(server.BundleDir, bundle, true);
			if (dir == null) return null;
			using (var ms = new MemoryStream()) {
				using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true)) {
					foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories)) {
						string name = Path.GetRelativePath(dir, file).Replace('\\', '/');
						var entry = zip.CreateEntry(name, CompressionLevel.Fastest);
						using (var dst = entry.Open())
						using (var src = File.OpenRead(file)) {
							src.CopyTo(dst);
						}
					}
				}
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Master data: the JSON of Data/<name> (".json" added when the name has no extension);
		/// a missing file gives an empty object, or an empty list when asked for one.
		/// </summary>
		public static JsonNode ReadJson(Server server, string name, bool list = false)
		{
			if (Path.GetExtension(name).Length == 0) name += ".json";
			string file = DataFile(server, name);
			if (file != null) {
				var node = JsonNode.Parse(File.ReadAllText(file));
				if (node != null) return node;
			}
			return list ? (JsonNode)new JsonArray() : new JsonObject();
		}

		public static string ContentType(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant()) {
				case ".json": return "application/json; charset=utf-8";
				case ".xml": return "text/xml; charset=utf-8";
				case ".txt": return "text/plain; charset=utf-8";
				case ".html": return "text/html; charset=utf-8";
				case ".zip": return "application/zip";
				default: return "application/octet-stream";
			}
		}

		static string Inside(string baseDir, string relative, bool directory)
		{
			if (string.IsNullOrEmpty(relative)) return null;
			string root = Path.GetFullPath(baseDir);
			string full = Path.GetFullPath(Path.Combine(root, relative));
			if (!full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.Ordinal)) return null;
			return (directory ? Directory.Exists(full) : File.Exists(full)) ? full : null;
		}
	}
}
