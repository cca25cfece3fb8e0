/*
 * Reads, writes and deletes one JSON text file named after the runtime type's short name, so each
 * subclass gets its own file in a shared folder.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// JSON テキストの保存先。サブクラスの型ごとに persistentDataPath/SaveJsonData/{型名}.json
/// </summary>
public class SaveJsonData
{
	public SaveJsonData()
	{
	}

	string file
	{
		get { return Path.Combine(Application.persistentDataPath, "SaveJsonData", GetType().Name + ".json"); }
	}

	public string Read()
	{
		// Gives null when nothing has been written yet.
		return File.Exists(file) ? File.ReadAllText(file) : null;
	}

	public void Write(string json)
	{
		// Makes the shared folder before the first write.
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, json);
	}

	public void Delete()
	{
		if (File.Exists(file)) {
			File.Delete(file);
		}
	}
}
