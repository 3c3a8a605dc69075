namespace ZenbeNia.Device.Battery
{
    #region 委托类型
    /// <summary>
    /// 电池监听委托类型
    /// </summary>
    /// <param name="batteriesValue">电池电量信息</param>
    /// <param name="status">电池电源状态</param>
    public delegate void BatteryValueHandler(BatvalueEnum batteriesValue, PowerStatus status);
    #endregion
    #region 电池电量消息类型
    /// <summary>
    /// Levels run from 0 (no information) up to 5; higher values mean more charge, so they can be
    /// compared as numbers.
    /// </summary>
    public enum BatvalueEnum
    {
        /// <summary>
        /// 超高电量
        /// </summary>
        xHigh = 5,

        /// <summary>
        /// 高电量
        /// </summary>
        High = 4,

        /// <summary>
        /// 一般电量
        /// </summary>
        Normal = 3,

        /// <summary>
        /// 低电量
        /// </summary>
        Low = 2,

        /// <summary>
        /// 超低电量
        /// </summary>
        xLow = 1,

        /// <summary>
        /// 无任何信息
        /// </summary>
        None = 0
    }
    #endregion
    #region 电池电源状态类型
    /// <summary>
    /// 电池电源状态类型
    /// </summary>
    public enum PowerStatus : int
    {
        /// <summary>
        /// 电池
        /// </summary>
        Battery = 0,

        /// <summary>
        /// 充电器
        /// </summary>
        AC = 1,

        /// <summary>
        /// None means no power state is known; it is not an error code.
        /// </summary>
        None = -1
    };
    #endregion
}
