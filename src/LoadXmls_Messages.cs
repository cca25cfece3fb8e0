/// <summary>
/// ロケーションのメッセージ XML (Data/Messages/{name}.xml)
/// </summary>
public class LoadXmls_Messages : ILoadXmlUser
{
	/// <summary>
	/// getApiPath's default branch turns this value into {Data}Messages/{name}.xml.
	/// </summary>
	public static readonly LoaderSetting.pathType mytype = LoaderSetting.pathType.Messages;

	public override LoaderSetting.pathType getStreamType()
	{
		return mytype;
	}
}
