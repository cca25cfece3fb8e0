/// <summary>
/// ロケーションのプレハブ設定 XML (Data/Prefabsetting/{name}.xml)
/// </summary>
public class LoadXmls_Prefabsetting : ILoadXmlUser
{
	/// <summary>
	/// getApiPath's default branch turns this value into {Data}Prefabsetting/{name}.xml.
	/// </summary>
	public static readonly LoaderSetting.pathType mytype = LoaderSetting.pathType.Prefabsetting;

	public override LoaderSetting.pathType getStreamType()
	{
		return mytype;
	}
}
