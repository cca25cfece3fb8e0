/*
 * Keeps one JSON file per type under a folder named from a name and a version, so saves made under
 * different versions never share files. Read and Store both map the type to its file path through
 * file<T>, and DeleteAll removes the whole folder, every type's file included.
 */
using System.IO;
using UnityEngine;
using LitJson;

/// <summary>
/// 名前とバージョンごとのセーブデータ。型ごとに一つ、
/// persistentDataPath/SaveGame/{name}_{version}/{型名}.json に JSON で置く
/// </summary>
public class SaveGame
{
	string key;

	public SaveGame(string name, string version)
	{
		// Example: name "slot1" and version "2" give the folder key "slot1_2".
		key = name + "_" + version;
	}

	string folder
	{
		get { return Path.Combine(Application.persistentDataPath, "SaveGame", key); }
	}

	string file<T>()
	{
		// The full type name, namespace included, picks the file, so two classes with the same
		// short name in different namespaces stay apart.
		return Path.Combine(folder, typeof(T).FullName + ".json");
	}

	/// <summary>
	/// 保存がなければ null
	/// </summary>
	public T Read<T>() where T : class
	{
		string f = file<T>();
		// A missing file gives null instead of an exception; the class constraint on T is what
		// allows returning null.
		return File.Exists(f) ? JsonMapper.ToObject<T>(File.ReadAllText(f)) : null;
	}

	public void Store<T>(T val)
	{
		// The folder is made first because WriteAllText fails on a missing directory. Each call
		// overwrites the earlier save of the same type.
		Directory.CreateDirectory(folder);
		File.WriteAllText(file<T>(), JsonMapper.ToJson(val));
	}

	public void DeleteAll()
	{
		if (Directory.Exists(folder)) {
			Directory.Delete(folder, true);
		}
	}
}
