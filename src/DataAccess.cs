/*
 * Abstract pair for storing and returning a map of integer keys to strings.
 */
using System.Collections.Generic;

/// <summary>
/// 番号つきの文字列データを出し入れする
/// </summary>
internal abstract class DataAccess
{
	public abstract void setData(Dictionary<int, string> data);
	public abstract Dictionary<int, string> getData();
}
