/*
 * Redeems a serial code by posting cp_id and serial_code as given. setParams keeps only the raw
 * JsonData, and no typed result is built.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// シリアルコードの入力 (SerialCode)。報酬はプレゼントボックスへ届く。拒否は response_container.data_status (serial_code_*)
/// </summary>
public class LoadJsons_SerialCode : ILoadJsonUserNlib<JsonData, JsonData>
{
	public int cp_id;
	public string serial_code;

	public override string getMyApiName()
	{
		return ApiTarget.Name.SerialCode.ToString();
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		return new Dictionary<string, object>() { { "cp_id", cp_id }, { "serial_code", serial_code } };
	}

	public override void setParams<T>(T val)
	{
		json = val as JsonData;
	}
}
