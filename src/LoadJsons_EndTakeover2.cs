using System.Collections.Generic;

/// <summary>
/// 引き継ぎ ID の発行 (EndTakeover2)。password を付けて発行し、新しい ID と期限を LoadJsons_StartTakeover.result に入れる
/// </summary>
public class LoadJsons_EndTakeover2 : LoadJsons_StartTakeover
{
	public string password;

	public override string getMyApiName()
	{
		return ApiTarget.Name.EndTakeover2.ToString();
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		return new Dictionary<string, object>() { { "password", password } };
	}
}
