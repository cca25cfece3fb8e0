/*
 * Runs a gacha draw. It posts the gacha id and draw count, decodes the response into a
 * GachaMainResult, and on load routes by data status to onFinish, onWarning or onError. Setting
 * onError also turns off the standard error dialog and sends network failures to onError.
 * WarningMessage shows the dialog for a warning status, and closing it calls the current loader's
 * onOutOfDataError.
 */
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// ガチャ実行 (GachaMain)。成功は onFinish、ガチャのデータ状態 (data_status) は onWarning、通信エラーは onError
/// </summary>
public class LoadJsons_GachaMain : ILoadJsonUserNlib<JsonData_GachaMain, JsonData_GachaMain>
{
	/// <summary>
	/// The values equal the matching ApiDataStatus codes, so a status int can be cast straight to
	/// this enum.
	/// </summary>
	public enum DataStatus
	{
		spaceshort = (int)ApiDataStatus.DataStatus.gacha_space_short,	// ボックスが一杯
		costshort = (int)ApiDataStatus.DataStatus.gacha_cost_short,	// 石・ポイント不足
		outofdata = (int)ApiDataStatus.DataStatus.gacha_invalid_term,	// 期間外（一覧が古い）
	}

	public int gacha_id;
	public int discharge_number;
	public Action<GachaMainResult> onFinish;
	public Action onError;
	public Action<DataStatus> onWarning;
	public Action onOutOfDataError;

	GachaMainResult result;

	public override string getMyApiName()
	{
		return ApiTarget.Name.GachaMain.ToString();
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		Dictionary<string, object> post = new Dictionary<string, object>();
		post.Add("gacha_id", gacha_id);
		post.Add("discharge_number", discharge_number);
		return post;
	}

	public override void setParams<T>(T val)
	{
		json = val as JsonData_GachaMain;
		// The result is decoded from the JSON text here, and OnLoad only passes it on.
		result = JsonMapper.ToObject<GachaMainResult>(json.ToJson());
	}

	public override void OnLoad()
	{
		base.OnLoad();
		int status = response_container.data_status;
		// Routing works like this: status 0 goes to onFinish. A status equal to gacha_cost_short
		// goes to onWarning as costshort, if onWarning is set. Any other status goes to onError,
		// when it is set.
		if (status == 0) {
			if (onFinish != null) { onFinish(result); }
		} else if (onWarning != null && Enum.IsDefined(typeof(DataStatus), status)) {
			onWarning((DataStatus)status);
		} else if (onError != null) {
			onError();
		}
	}

	public override void OnError(object message)
	{
		base.OnError(message);
		// onError runs after the base error handling.
		if (onError != null) { onError(); }
	}

	// 通信エラーは onError が答える
	protected override bool isErrorDialogView()
	{
		// With onError set this returns false; otherwise the base decides.
		return onError == null && base.isErrorDialogView();
	}

	/// <summary>
	/// data_status のダイアログ (Lobby_Gasha の "LoadJsons_GachaMain.DataStatus.{status}")。閉じると onOutOfDataError
	/// </summary>
	public static void WarningMessage(DataStatus status)
	{
		// The message entry is split on commas. Parts 0 and 1 become the dialog text and part 2
		// labels the submit button, so the entry needs at least three parts.
		string[] messages = Messages.get(LocationEntityBase<Lobby_Gasha>.getInstance().transform, "LoadJsons_GachaMain.DataStatus." + status).Split(',');
		LoadJsons_GachaMain load = GetInstance() as LoadJsons_GachaMain;
		Dictionary<DialogController.selector, DialogController.Customize> info = new Dictionary<DialogController.selector, DialogController.Customize>{
			{DialogController.selector.submit, new DialogController.Customize(){
					text = messages[2],
					action = ()=>{
						DialogController.setActive(false);
						// The null checks cover a missing loader, one of another type, or no
						// handler set.
						if (load != null && load.onOutOfDataError != null) { load.onOutOfDataError(); }
					}
				}
			}
		};
		DialogController.setActive(new string[]{messages[0], messages[1]}, info);
	}
}

public class JsonData_GachaMain : LitJson.JsonData { }
