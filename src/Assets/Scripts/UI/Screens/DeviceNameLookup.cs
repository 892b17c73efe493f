/// <summary>
/// The name shown for the device a game was saved on (the resume screen's device label), from the model id
/// the archive keeps (SystemInfo.deviceModel, e.g. "iPhone10,3" or "MacBookPro15,1"): the family's name
/// for Apple model ids, the model id itself for any other.
/// </summary>
public static class DeviceNameLookup
{
    private static readonly string[,] families =
    {
        { "iPhone", "iPhone" },
        { "iPad", "iPad" },
        { "iPod", "iPod touch" },
        { "MacBookPro", "MacBook Pro" },
        { "MacBookAir", "MacBook Air" },
        { "MacBook", "MacBook" },
        { "iMac", "iMac" },
        { "Macmini", "Mac mini" },
        { "MacPro", "Mac Pro" },
    };

    public static string GetDeviceNameFromModel(string model)
    {
        if (string.IsNullOrEmpty(model))
        {
            return "";
        }
        for (int i = 0; i < families.GetLength(0); i++)
        {
            string prefix = families[i, 0];
            if (model.StartsWith(prefix) && model.Length > prefix.Length && char.IsDigit(model[prefix.Length]))
            {
                return families[i, 1];
            }
        }
        return model;
    }
}
