/*
 * Keeps downloaded bundle bytes and the last server bundle list under persistentDataPath. A file
 * name joins name, version, crc and contents_crc, so any change gives a new file. The old file
 * stays until ClearNow deletes files the saved history does not name. cleared is false during a
 * clear and true after it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// ダウンロードしたアセットバンドルのバイト列のキャッシュ。
/// persistentDataPath/AssetBundleCache/{name}_{version}_{crc}_{contents_crc}、
/// 最後にサーバーから読んだバンドルリストは list/{category}.xml
/// </summary>
public static class AssetBundleCacheIO
{
	static bool cleared = false;

	static string folder
	{
		get { return Path.Combine(Application.persistentDataPath, "AssetBundleCache"); }
	}

	static string file(ABSettingFormat s)
	{
		// For example, name ui, version 3, crc 10 and contents_crc 20 give ui_3_10_20 inside the
		// folder.
		return Path.Combine(folder, string.Format("{0}_{1}_{2}_{3}", s.name, s.version, s.crc, s.contents_crc));
	}

	public static bool cacheExists(ABSettingFormat s)
	{
		return File.Exists(file(s));
	}

	public static byte[] Read(ABSettingFormat s)
	{
		return cacheExists(s) ? File.ReadAllBytes(file(s)) : null;
	}

	public static void Write(ABSettingFormat s, byte[] data)
	{
		// CreateDirectory does nothing when the folder already exists, so every write can call it.
		Directory.CreateDirectory(folder);
		File.WriteAllBytes(file(s), data);
	}

	public static string listFile(string category)
	{
		return Path.Combine(folder, "list", category + ".xml");
	}

	public static void WriteList(string category, string xml)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(listFile(category)));
		File.WriteAllText(listFile(category), xml);
	}

	/// <summary>
	/// 読み込み終了後、履歴にない (古い版の) ファイルを消す
	/// </summary>
	public static void Clear()
	{
		ClearNow(false);
	}

	/// <summary>
	/// all : リストも含めてすべて消す。false : 履歴にない (古い版の) ファイルを消す
	/// </summary>
	public static void ClearNow(bool all)
	{
		cleared = false;
		if (all && Directory.Exists(folder)) {
			// A recursive delete removes the list subfolder as well.
			Directory.Delete(folder, true);
		} else if (Directory.Exists(folder)) {
			List<string> keep = SaveGameList<ABSettingFormat, ABSettingSaveJsonData>.read().list.Select(c => file(c)).ToList();
			// Only top-level files are checked, so the list XML files in the subfolder survive.
			// Matching needs file() to build the same full path string that GetFiles returns.
			foreach (string f in Directory.GetFiles(folder).Where(f => !keep.Contains(f))) {
				File.Delete(f);
			}
		}
		cleared = true;
	}

	public static bool isDirectoryCreard()
	{
		return cleared;
	}
}
