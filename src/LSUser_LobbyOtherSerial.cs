/// <summary>
/// シリアルコード画面の読み込み: 受付中のキャンペーン (GetSerialCodeList)
/// </summary>
public class LSUser_LobbyOtherSerial<T> : ILoadStreamUserCollection<T>
{
	public override System.Type[] List()
	{
		return new System.Type[] {
			typeof(LoadJsons_GetSerialCodeList)
		};
	}
}
