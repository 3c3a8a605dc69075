using System;
using System.Runtime.InteropServices;
using ZenbeNia.Device.Core;

namespace ZenbeNia.Device
{
    #region 委托
    /// <summary>
    /// 显示信息的委托事件
    /// </summary>
    /// <param name="msg"></param>
    public delegate void ShowMessageHandler(string msg);
    #endregion

    #region 扫描条码枚举类型
    /// <summary>
    /// 扫描条码类型
    /// </summary>
    [Flags]
    public enum BarCodeType
    {
        /// <summary>
        /// code  EAN-13
        /// </summary>
        EAN13 = 74,  //'J'
        /// <summary>
        /// code   EAN-8
        /// </summary>
        EAN8 = 75,  //'K'
        /// <summary>
        /// code	内长39
        /// </summary>
        CODE39 = 69,  //'E'
        /// <summary>
        /// code	93
        /// </summary>
        CODE93 = 'H',  //'H'
        /// <summary>
        /// code	128
        /// </summary>
        CODE128 = 73  //'I'
    };
    #endregion

    #region 扫描器工控机的控制枚举
    /// <summary>
    /// 				扫描器工控机的控制元件
    /// </summary>
    [Flags]
    public enum ControlPanelProperties
    {
        /// <summary>
        /// 进入网络
        /// </summary>
        NetConfig = 0x01,
        /// <summary>
        /// 触笔
        /// </summary>
        PenConfig = 0x09,  //触笔属性
        /// <summary>
        /// 声音拉升
        /// </summary>
        SoundConfig = 0x0A   //声音属性
    };
    #endregion

    #region 使用扫描器声音类型
    /// <summary>
    /// 使用扫描器声音类型
    /// </summary>
    public enum SoundType
    {
        /// <summary>
        /// 空
        /// </summary>
        ScanEmpty = 0,
        /// <summary>
        /// 	蜂鸣声音
        /// </summary>
        ScanError = 1,
        /// <summary>
        /// ding ding
        /// </summary>
        ScanSound = 2,
        /// <summary>
        /// ding
        /// </summary>
        ScanValun = 3,
    };
    #endregion

    #region 系统时间结构
    /// <summary>
    /// 系统时间(SpSetTime)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SystemTime
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;
    };
    #endregion

    #region 显示模式结构
    /// <summary>
    /// 显示模式(ChangeDisplaySettingsEx)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 192)]
    public struct DEVMODE
    {
        [FieldOffset(68)] public short dmSize;
        [FieldOffset(72)] public int dmFields;
        [FieldOffset(188)] public int dmDisplayOrientation;
    };
    #endregion

    #region WIFI加载标志
    /// <summary>
    /// WIFI模块加载标志
    /// </summary>
    public enum ELoadFlag
    {
        /// <summary>
        /// 未加载
        /// </summary>
        Unloaded = 0,
        /// <summary>
        /// 已加载
        /// </summary>
        Loaded = 1
    };
    #endregion
} 
