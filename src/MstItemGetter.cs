/// <summary>
/// アイテムマスタの表
/// </summary>
public class MstItemGetter : ISettingGetter<LitJson.JsonData, MstItem> { }
