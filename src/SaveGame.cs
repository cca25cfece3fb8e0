using System.IO;
using UnityEngine;
using LitJson;

/// <summary>
/// 名前とバージョンごとのセーブデータ。型ごとに一つ、
/// persistentDataPath/SaveGame/{name}_{version}/{型名}.json に JSON で置く
/// </summary>
public class SaveGame
{
	string folder;

	public SaveGame(string name, string version)
	{
		folder = Path.Combine(Application.persistentDataPath, "SaveGame", name + "_" + version);
	}

	string file<T>()
	{
		return Path.Combine(folder, typeof(T).FullName + ".json");
	}

	/// <summary>
	/// 保存がなければ null
	/// </summary>
	public T Read<T>() where T : class
	{
		string f = file<T>();
		return File.Exists(f) ? JsonMapper.ToObject<T>(File.ReadAllText(f)) : null;
	}

	public void Store<T>(T val)
	{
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
