/// <summary>
/// ストーリーシーンの設定 XML (Data/VSequencesetting/VSequence_{id:d7}.xml)
/// </summary>
public class LoadXmls_VSequencesetting : ILoadXmlUser
{
	/// <summary>
	/// Through getApiPath's default branch this gives {Data}VSequencesetting/{name}.xml; the enum
	/// member name becomes the folder.
	/// </summary>
	public static readonly LoaderSetting.pathType mytype = LoaderSetting.pathType.VSequencesetting;

	public override LoaderSetting.pathType getStreamType()
	{
		return mytype;
	}
}
