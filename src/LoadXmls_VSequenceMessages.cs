/// <summary>
/// ストーリーシーンのセリフ XML (Data/VSequenceMessages/VSequence_{id:d7}.xml)
/// </summary>
public class LoadXmls_VSequenceMessages : ILoadXmlUser
{
	/// <summary>
	/// Through getApiPath's default branch this gives {Data}VSequenceMessages/{name}.xml; the enum
	/// member name becomes the folder.
	/// </summary>
	public static readonly LoaderSetting.pathType mytype = LoaderSetting.pathType.VSequenceMessages;

	public override LoaderSetting.pathType getStreamType()
	{
		return mytype;
	}
}
