namespace ZenbeNia.Device.Net
{
    #region 信号量委托事件
    /// <summary>
    /// 处理信号量委托
    /// </summary>
    /// <param name="message">第一个参数　枚举状态</param>
    /// <param name="semaphore">信号量值</param>
    public delegate void NetworkMessageHandler(string message, int semaphore);
    /// <summary>
    /// 处理信号量委托
    /// </summary>
    /// <param name="semap"></param>
    public delegate void NetworkSemaphoreHandler(SemaphoreType semap);

    /// <summary>
    /// WIFI信号的委托事件
    /// </summary>
    /// <param name="semaphore">1~5</param>
    public delegate void WIFISemaphoreHandler(int semaphore);

    #endregion
    #region 信号量类型
    /// <summary>
    /// 信号类型
    /// </summary>
    public enum SemaphoreType : int
    {
        /// <summary>
        /// 信号质量最好
        /// </summary>
        xHigh = 5,

        /// <summary>
        /// 高
        /// </summary>
        High = 4,

        /// <summary>
        /// 一般
        /// </summary>
        Normal = 3,

        /// <summary>
        /// 低
        /// </summary>
        Low = 2,

        /// <summary>
        /// 信号质量最低
        /// </summary>
        xLow = 1,

        /// <summary>
        /// 没有信号
        /// </summary>
        NoConnect = 0
    }
    #endregion
}
