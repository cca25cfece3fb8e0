/*
 * Holds a list of items that is stored as a single JSON array in TSave's file. read fills a new
 * instance from that text, store writes the whole list back, and Delete removes the file. Each
 * call makes a fresh TSave, so the file depends only on the TSave type.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// TItem のリストを TSave の保存先に JSON で出し入れする
/// </summary>
public class SaveGameList<TItem, TSave> where TSave : SaveJsonData, new()
{
	public List<TItem> list = new List<TItem>();

	/// <summary>
	/// 保存がなければ空のリスト
	/// </summary>
	public static SaveGameList<TItem, TSave> read()
	{
		SaveGameList<TItem, TSave> s = new SaveGameList<TItem, TSave>();
		string json = new TSave().Read();
		// Null or empty text keeps the empty list from the field initializer.
		if (!string.IsNullOrEmpty(json)) {
			s.list = JsonMapper.ToObject<List<TItem>>(json);
		}
		return s;
	}

	public static void store(SaveGameList<TItem, TSave> s)
	{
		new TSave().Write(JsonMapper.ToJson(s.list));
	}

	public static void Delete()
	{
		new TSave().Delete();
	}
}
