namespace ZenbeNia.Device.Print
{
    /// <summary>
    /// 打印机设备类型
    /// </summary>
    public enum PrintDeviceType : int
    {
        /// <summary>
        /// 通常打印机
        /// </summary>
        Default = 0,
        /// <summary>
        /// 蓝牙打印机
        /// </summary>
        Bluetooth = 1
    };
}
