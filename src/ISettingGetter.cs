/*
 * Keeps one static table for each TJson and TSetting pair. Set rebuilds the table from a JSON
 * value and swaps it in whole, and table and GetAll read it. Each row is mapped by writing it back
 * to text and running JsonMapper.ToObject.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;

/// <summary>
/// 読み込んだ JSON (TJson) の行を、キー (文字列) ごとに TSetting で持つ表。
/// マスターデータは TJson = LitJson.JsonData、サーバーのデータは TJson = JsonData_X。
/// 値がすべてオブジェクトのオブジェクトはプロパティ名、配列は "0","1",… がキー。それ以外のオブジェクトは一件 ("0")
/// </summary>
public class ISettingGetter<TJson, TSetting>
{
	static Dictionary<string, TSetting> _table = new Dictionary<string, TSetting>();

	public static Dictionary<string, TSetting> GetAll()
	{
		return _table;
	}

	/// <summary>
	/// キーがなければ既定値 (null)
	/// </summary>
	public static TSetting table(string key)
	{
		TSetting v;
		// A null key also returns the default, because TryGetValue is skipped for it.
		return (key != null && _table.TryGetValue(key, out v)) ? v : default(TSetting);
	}

	public static void Set(JsonData json)
	{
		Dictionary<string, TSetting> t = new Dictionary<string, TSetting>();
		if (json != null && json.IsArray) {
			for (int i = 0; i < json.Count; i++) {
				t[i.ToString()] = JsonMapper.ToObject<TSetting>(json[i].ToJson());
			}
		} else if (json != null && json.IsObject && json.Keys.All(k => json[k] != null && json[k].IsObject)) {
			foreach (string key in json.Keys) {
				t[key] = JsonMapper.ToObject<TSetting>(json[key].ToJson());
			}
		} else if (json != null && json.IsObject) {
			// 行ではなく一件のデータ
			t["0"] = JsonMapper.ToObject<TSetting>(json.ToJson());
		}
		// The table is replaced, not merged. A null json, or one that is neither array nor object,
		// leaves an empty table, and a dictionary taken earlier from GetAll keeps the old rows.
		_table = t;
	}
}
