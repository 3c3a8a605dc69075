namespace ZenbeNia.Device.Net
{
    /// <summary>
    /// LAN工具类
    /// </summary>
    public class LanUtility
    {
    }
}
