/// <summary>
/// SaveGame に保存するデータの型
/// </summary>
public interface ISavedata
{
}
