/*
 * Static entry points for device hardware, mostly thin pass-throughs to native PosModule calls
 * that return their result codes unchanged. Initilize refuses to run on a platform that fails
 * IsSolviraNK, and Deinitilize is its counterpart. A few helpers work without PosModule. The
 * taskbar is shown or hidden through coredll window calls, the full serial number comes from the
 * registry, and SetShortcut edits a text file of desktop shortcuts. Fixed-size byte buffers filled
 * by native calls are decoded as ASCII with trailing NULs removed.
 */
using System;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using ZenbeNia.Device.Battery;
using Microsoft.Win32;
using System.Reflection;

namespace ZenbeNia.Device.Core
{
    public class Sys
    {
        const int SW_SHOW = 5;
        const int SW_HIDE = 0;

        [DllImport("coredll.dll")]
        internal static extern int FindWindow(string lpWindowName, string lpClassName);

        [DllImport("coredll.dll")]
        internal static extern int ShowWindow(int hwnd, int nCmdShow);

        /// <summary>
        /// The constructor is private and every member is static, so the class is never
        /// instantiated.
        /// </summary>
        Sys()
        {

        }

        #region 初始化,取消初始化
        /// <summary>
        /// 初始化
        /// </summary>
        public static int Initilize()
        {
            // The platform check runs first, so hardware init is never attempted on an unsupported
            // platform; the caller gets an exception instead of a result code.
            if (PosModule.IsSolviraNK() == false)
            {
                throw new Exception("Hardware platform is not supported");
            }

            return PosModule.SpHardWareInit();
        }

        /// <summary>
        /// 反初始化
        /// </summary>
        public static void Deinitilize()
        {
            PosModule.SpHardWareDeInit();
        }

        #endregion
        #region 显示/隐藏任务条
        /// <summary>
        /// 显示/ 隐藏任务条
        /// </summary>
        public static void TastBarVisible(bool show)
        {
            int hwnd = FindWindow("HHTaskBar", null);

            // A handle of 0 means no window was found, and then the call does nothing.
            if (hwnd != 0)
            {
                ShowWindow(hwnd, show ? SW_SHOW : SW_HIDE);
            }
        }
        #endregion
        #region 设置系统时间
        /// <summary>
        /// 设置系统时间
        /// </summary>
        public static bool SetSystemTime(DateTime dt)
        {
            SystemTime systime = new SystemTime();
            systime.wYear = (ushort)dt.Year;
            systime.wMonth = (ushort)dt.Month;
            systime.wDay = (ushort)dt.Day;
            systime.wHour = (ushort)dt.Hour;
            systime.wMinute = (ushort)dt.Minute;
            systime.wSecond = (ushort)dt.Second;
            systime.wMilliseconds = (ushort)dt.Millisecond;
            // DayOfWeek casts with Sunday as 0. The fields are assigned by name, so the struct's
            // field order does not matter here.
            systime.wDayOfWeek = (ushort)dt.DayOfWeek;

            return PosModule.SpSetTime(ref systime);
        }
        #endregion
        #region 获取序列号
        /// <summary>
        /// 返回序列号
        /// </summary>
        /// <returns>序列号</returns>
        public static string SerialNumber()
        {
            // nCount is passed by ref with the buffer capacity of 50. The decode below reads all
            // 50 bytes and relies on TrimEnd to remove the NUL padding.
            int nCount = 50;
            byte[] bUsnbuf = new byte[50];
            if (!PosModule.SpGetSerialNumber(bUsnbuf, ref nCount))
            {
                // If the native read reports failure, the result is an empty string, not a partial
                // value.
                return string.Empty;
            }

            return Encoding.ASCII.GetString(bUsnbuf, 0, 50).TrimEnd('\0');
        }

        /// <summary>
        /// 获取数传机的序列号
        /// </summary>
        public static string FullSerialNumber()
        {
            String str;
            var localMachine = Registry.LocalMachine;
            // A missing key gives "", and a present key without SPNewVersion gives "0". Both keys
            // are closed before returning.
            var driversKey = localMachine.OpenSubKey(@"Drivers\BuiltIn\SalesPIOCtr", true);
            if (driversKey == null)
            {
                str = "";
            }
            else
            {
                str = Convert.ToString(driversKey.GetValue("SPNewVersion", "0"));
            }

            if (driversKey != null)
            {
                driversKey.Close();
            }
            localMachine.Close();
            return str;
        }

        /// <summary>
        /// 返回序列号
        /// </summary>
        /// <returns>序列号</returns>
        [Obsolete("暂停使用!请使用SerialNumber方法.")]
        public static string DeviceID()
        {
            return SerialNumber();
        }
        #endregion
        #region 获取GPRS手机卡IMSI
        /// <summary>
        /// 获取GPRS手机卡IMSI
        /// </summary>
        public static string GetSimCardImsi()
        {
            try
            {
                byte[] bImsibuf = new byte[50];
                PosModule.SpReadSIMCARDIMSI(bImsibuf);
                // The bytes are decoded the same way as in SerialNumber. Any exception from the
                // native call, for example a missing card, is turned into "".
                return Encoding.ASCII.GetString(bImsibuf, 0, 50).TrimEnd('\0');
            }
            catch (Exception)
            {
                // On failure an empty string is returned, as for a missing card.
                return "";
            }
        }

        #endregion
        #region 是否支持NK
        /// <summary>
        /// 是否支持NK
        /// </summary>
        public static bool IsSupoinNK()
        {
            return PosModule.IsSolviraNK();
        }
        #endregion
        #region 自动休眠
        /// <summary>
        /// 自动休眠
        /// </summary>
        public static int AutoSleep(bool enabled)
        {
            // True enables automatic sleep and false disables it. Either way, the native result
            // code is returned.
            if (enabled)
            {
                return PosModule.SpAutoSleepEN();
            }

            return PosModule.SpAutoSleepDI();
        }
        #endregion

        #region 进入睡眠状态
        /// <summary>
        /// 进入睡眠状态
        /// </summary>
        public static int EnterSleep()
        {
            return PosModule.SpSleep();
        }
        #endregion
        #region 打开背光灯
        /// <summary>
        /// 打开背光灯
        /// </summary>
        public static int LCDOpen()
        {
            return PosModule.SpOpenLCD();
        }
        #endregion
        #region 关闭背光灯
        /// <summary>
        /// 关闭背光灯
        /// </summary>
        public static int LCDClose()
        {
            return PosModule.SpCloseLCD();
        }
        #endregion
        #region 关机
        /// <summary>
        /// 关闭电源
        /// </summary>
        public static void ShutDownPower()
        {
            PosModule.SpPowerOffSystem();
        }
        #endregion
        #region 设置屏幕亮度
        /// <summary>
        /// 设置屏幕亮度
        /// </summary>
        public static void SpSetLCDBackLight(int brightness)
        {
            PosModule.SpSetLCDBackLight(brightness);
        }
        #endregion
        #region 获取核心库版本
        /// <summary>
        /// 返回核心库版本
        /// </summary>
        public static int GetCoreVersion()
        {
            return PosModule.SpReadVersion();
        }
        #endregion
        #region 获取系统平台版本
        /// <summary>
        /// 获取系统平台版本
        /// </summary>
        /// <returns>返回值　5=>WIN CE 5.0　6=>WIN　CE 6.0 -1表示内部错误 </returns>
        public static int GetSpGetSysVersion()
        {
            // -1 is kept only if the native call does not overwrite it, which the summary treats
            // as an internal error.
            int newVersion = -1;
            PosModule.SpGetSysVersion(ref newVersion);
            return newVersion;
        }
        #endregion
        #region 设置安装快捷方式
        /// <summary>
        /// 设置安装快捷方式
        /// </summary>
        public static bool SetShortcut()
        {
            return SetShortcut(string.Empty);
        }

        /// <summary>
        /// 设置安装快捷方式
        /// </summary>
        public static bool SetShortcut(string shortcutName)
        {
            string path = @"\ResidentFlash\SHOTCUT.txt";
            // The executable's full path is built from the directory of the assembly CodeBase plus
            // the app domain's FriendlyName.
            string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            string currentFile = directory + "\\" + AppDomain.CurrentDomain.FriendlyName;
            if (string.IsNullOrEmpty(shortcutName))
            {
                // The last four characters are dropped, so "App.exe" becomes "App". A FriendlyName
                // shorter than four characters makes Substring throw.
                shortcutName = AppDomain.CurrentDomain.FriendlyName.Substring(0, AppDomain.CurrentDomain.FriendlyName.Length - 4);
            }

            if (!File.Exists(path))
            {
                // The stream is closed at once so the StreamReader below can open the new empty
                // file.
                File.Create(path).Close();
            }

            bool bExists = false;
            using (StreamReader sr = new StreamReader(path, Encoding.Default))
            {
                String content = sr.ReadToEnd();
                // This is a plain substring test, so a listed path that merely contains
                // currentFile also counts as present. Either way, no duplicate line is appended.
                if (currentFile != null && content.IndexOf(currentFile) >= 0)
                    bExists = true;
            }

            if (bExists)
            {
                bExists = true;
            }
            else
            {
                using (StreamWriter sw = new StreamWriter(path, true, Encoding.Default))
                {
                    // A blank line comes first, so the entry starts on its own line even if the
                    // file did not end with a newline.
                    sw.WriteLine();
                    // Each entry is the .lnk path under \windows\桌面, a tab, then the quoted
                    // executable path.
                    sw.WriteLine(string.Format("\\windows\\桌面\\{0}.lnk\t\"{1}\"", shortcutName, currentFile));
                }

                bExists = true;
            }
            // bExists is true on both branches, so the method returns true unless an exception is
            // thrown.
            return bExists;
        }
        #endregion
        #region 控制面板
        /// <summary>
        /// 控制面板
        /// </summary>
        public static void ShowControlPanel(ControlPanelProperties property)
        {
            // The enum's numeric value, such as 0x0A for SoundConfig, is passed as the control
            // panel selector.
            PosModule.SpCallControlPanel((int)property);
        }
        #endregion
        #region 震动
        /// <summary>
        /// 指定震动次数
        /// </summary>
        public static void SetVibrate(int num)
        {
            // Zero or a negative count gives no vibration. Each pulse is followed by a 20 ms sleep
            // on the calling thread, so num = 3 blocks for about 60 ms plus the native time.
            for (int i = 0; i < num; i++)
            {
                PosModule.SpSingleVibrate();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// 震动
        /// </summary>
        public static void SetVibrate()
        {
            SetVibrate(1);
        }
        #endregion
        #region 使用蜂鸣器
        /// <summary>
        /// 指定蜂鸣器类型
        /// </summary>
        public static void SetBeeper(int type)
        {
            PosModule.SpBeeper(type);
        }
        #endregion
        #region 输入法管理
        /// <summary>
        /// 获取当前输入法
        /// </summary>
        public static int GetCurrentIM(int dwCurrentIM)
        {
            // The native call writes the current code into dwCurrentIM, which is returned.
            PosModule.SpGetCurrentIM(ref dwCurrentIM);
            return dwCurrentIM;
        }

        /// <summary>
        /// 设置当前输入法
        /// </summary>
        public static int SetCurrentIM(int dwCode)
        {
            // The code is passed straight through, and the native result is returned unchanged.
            return PosModule.SpSetCurrentIM(dwCode);
        }
        #endregion
    }
}
