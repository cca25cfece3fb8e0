/// <summary>
/// 設定 (マスターデータ) の行の型
/// </summary>
public interface ISetting
{
}
