using System;

namespace ZenbeNia.Device.Wireless
{
    /// <summary>
    /// 与服务器联机
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="msg"></param>
    public delegate void GetDateHandler(Boolean isSuccess, String msg);  
}
