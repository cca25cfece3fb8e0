/// <summary>
/// A separate JsonData type, so banner rows get their own ISettingGetter table.
/// </summary>
public class JsonData_BannerList : LitJson.JsonData { }
