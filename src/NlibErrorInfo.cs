using System;

/// <summary>
/// サーバーのエラー番号ごとのコード名と復帰処理 (LoadJsonsNlib_ErrorCode.List)
/// </summary>
public class NlibErrorInfo
{
	public string code;
	public bool skip;
	public Action<ILoadStreamInfo> action;
}
