/*
 * Names the serial campaign API. Once loaded, after base.OnLoad, it copies the first campaign from
 * the SerialCampaign table into the Lobby_OtherSerial screen.
 */
using System;
using System.Linq;
using LitJson;

/// <summary>
/// 受付中のシリアルコードのキャンペーン (GetSerialCodeList)。読み込むと最初のものを Lobby_OtherSerial の cp_id / limit_date_string にする
/// </summary>
public class LoadJsons_GetSerialCodeList : ILoadJsonUserNlib<JsonData, LoadJsons_GetSerialCodeList.SerialCampaign>
{
	[Serializable]
	public class SerialCampaign : ISetting
	{
		public int cp_id;
		public string name;
		public long limit_date;	// UNIX 時間 (秒)
	}

	public override string getMyApiName()
	{
		return ApiTarget.Name.GetSerialCodeList.ToString();
	}

	public override void OnLoad()
	{
		base.OnLoad();
		Lobby_OtherSerial screen = LocationEntityBase<Lobby_OtherSerial>.getInstance();
		// FirstOrDefault takes whichever campaign the table enumerates first, or null when the
		// table is empty.
		SerialCampaign cp = ISettingGetter<JsonData, SerialCampaign>.GetAll().Values.FirstOrDefault();
		if (screen != null && cp != null) {
			screen.cp_id = cp.cp_id;
			// Seconds since the Unix epoch are converted to the device's local time.
			screen.limit_date_string = DateTimeOffset.FromUnixTimeSeconds(cp.limit_date).LocalDateTime;
		}
	}
}
