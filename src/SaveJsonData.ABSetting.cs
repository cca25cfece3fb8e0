/// <summary>
/// ABSettingFormat holds an asset bundle's name, version and two CRC values; Set copies them from
/// an ABundleHundler and returns the same instance.
/// </summary>
public class ABSettingSaveJsonData : SaveJsonData
{
    public ABSettingSaveJsonData()
    {
    }
}

public class ABSettingFormat
{
    public string name { get; set; }
    public int version { get; set; }
    public uint crc { get; set; }
    public uint contents_crc { get; set; }

    public ABSettingFormat()
    {
    }

    public ABSettingFormat Set(ABundleHundler s)
    {
        name = s.name;
        version = s.version;
        crc = s.crc;
        contents_crc = s.contents_crc;
        return this;
    }
}
