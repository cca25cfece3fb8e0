using System;

/// <summary>
/// WWWForm に足す値。インスペクターで設定できるよう key / value の組にしている
/// </summary>
[Serializable]
public class WwwPostParam
{
	public string key;
	public string value;
}
