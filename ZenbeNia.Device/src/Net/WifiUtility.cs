/*
 * Wraps the PosModule WiFi calls for a device: loading and unloading the WiFi module, polling its
 * signal strength on a timer, and reading card details or clearing stored access point settings.
 * Setting IsListen starts or stops a shared static timer. Its callback reads the RSSI, bands it
 * into 0 to 5 bars, stores the result for CurrentSemph and raises OnWifiSemaphoreChanged. The card
 * and settings calls first check that WiFi is loaded, and return an empty string or false
 * otherwise.
 */
using System;
using System.Text;
using System.Threading;

namespace ZenbeNia.Device.Net
{
    public class WifiUtility
    {
        private static WifiUtility _instance = null;
        /// <summary>
        /// Lazily creates one shared instance; the event is its only instance member, since every
        /// other member is static.
        /// </summary>
        public static WifiUtility Instance()
        {
            if(_instance==null)
            {
                _instance=new WifiUtility();
            }
            return _instance;
        }

        #region 加载,卸载网络
        //打开网络
        public static void OpenWifiNet()
        {
            // SpWifiAutoLoader is used here both to load and to unload, so each method checks the
            // current flag first to call it only in the needed direction.
            if (PosModule.SpIsWIFILoaded() == (int)ELoadFlag.Unloaded)
            {
                PosModule.SpWifiAutoLoader();
            }
        }
        //关闭网络
        public static void CloseWifiNet()
        {
            if (PosModule.SpIsWIFILoaded() == (int)ELoadFlag.Loaded)
            {
                PosModule.SpWifiAutoLoader();
            }
        }
        //重置网络
        public static void ResetWifiNet()
        {
            // The code treats each call as a toggle: when loaded, two calls unload and then
            // reload; otherwise one call loads.
            if (PosModule.SpIsWIFILoaded() == (int)ELoadFlag.Loaded)
            {
                PosModule.SpWifiAutoLoader();
                PosModule.SpWifiAutoLoader();
            }
            else
            {
                PosModule.SpWifiAutoLoader();
            }
        }
        #endregion
        #region 监听器
        public static bool _listen = false;//default is false;
        /// <summary>
        /// Setting true starts polling, or restarts it at the default 6000 ms interval, and setting
        /// false pauses it; the setter acts on every assignment, even when the value is unchanged.
        /// </summary>
        public static bool IsListen { 
            get { return _listen; } 
            set 
            {         
                _listen = value;
                if (_listen)
                {
                    StartListening();
                }
                else
                {
                    StopListening();
                }
            } 
        }
        static Timer timer = null;
        public event WIFISemaphoreHandler OnWifiSemaphoreChanged
        {
            // Handlers go into the static delegate that the timer callback reads, so adding
            // through any instance affects all listeners.
            add { _wifisemaphorechanged += value; }
            remove { _wifisemaphorechanged -= value; }
        }
        public static void StartListening()
        {
            StartListening(6000);
        }
        public static void StartListening(int interval)
        {
            if (timer == null)
            {
                // A due time of 0 runs the callback at once and then every interval milliseconds,
                // on a thread-pool thread.
                timer = new Timer(WifisemaphoreChanged, null, 0, interval);
            }
            else
            {
                // An existing timer, even a stopped one, is re-armed with the new interval and
                // fires at once.
                ChangeListeningTime(interval);
            }
        }
        private static void ChangeListeningTime(int interval)
        {
            timer.Change(0, interval);
        }
        public static void StopListening()
        {
            if (timer != null)
            {
                // An infinite due time stops the timer but keeps it, so a later start re-arms the
                // same instance.
                timer.Change(Timeout.Infinite, 0);
            }
        }
        #endregion

        #region WIFI信号状态，加载标志以及原始信号
        public static int SpWifiLoad
        {
            get { return PosModule.SpIsWIFILoaded(); }
        }

        /// <summary>
        /// Last bar count from the callback; volatile because the timer thread writes it while
        /// other threads read it.
        /// </summary>
        private static volatile int _semp = 0;
        public static int CurrentSemph
        {
            get { return _semp; }
        }

        private static volatile int realsemph = 0;
        public static int RealSemph
        {
            // Queries the module on each read rather than returning the value stored by the
            // callback.
            get { return PosModule.GetFirstWirelessRssi(); }
        }

        #endregion

        #region WIFI信号状态改变时触发
        public static void WifisemaphoreChanged(object obj)
        {
            // Banded in a local and stored once, so a reader never sees a 0 in between; a reading
            // of 0 matches no branch and leaves 0 bars.
            int semp = 0;
            realsemph = PosModule.GetFirstWirelessRssi();
            // The sign is dropped, so -65 and 65 both band as 65, giving 4 bars; 55 gives 5, 78
            // gives 2 and 95 gives 0.
            if (Math.Abs(realsemph) >= 90)
            {
                semp = 0;

            }
            else if (Math.Abs(realsemph) >= 80 && Math.Abs(realsemph) < 90)
            {
                semp = 1;
            }
            else if (Math.Abs(realsemph) > 75 && Math.Abs(realsemph) < 80)
            {
                semp = 2;
            }
            else if (Math.Abs(realsemph) > 70 && Math.Abs(realsemph) <= 75)
            {
                semp = 3;
            }
            else if (Math.Abs(realsemph) > 60 && Math.Abs(realsemph) <= 70)
            {
                semp = 4;
            }
            else if (Math.Abs(realsemph) > 0 && Math.Abs(realsemph) <= 60)
            {
                semp = 5;
            }
            _semp = semp;
            // Handlers run on the timer thread with the new bar count, whether or not it changed.
            if (_wifisemaphorechanged != null)
            {
                _wifisemaphorechanged(semp);
            }
        }

        private static WIFISemaphoreHandler _wifisemaphorechanged;

        #endregion
    

        #region 取得WIFI信息
        public static string GetFirstWirelessCard()
        {
            byte[] cardInfo = new byte[50 + 1 + 850];
            try
            {
                if (PosModule.SpIsWIFILoaded() == (int)ELoadFlag.Loaded)
                {
                    // The native call fills the buffer starting at its first byte; only the first
                    // 50 bytes are decoded as ASCII, and trailing NULs are trimmed.
                    if (PosModule.GetFirstWirelessCard(ref cardInfo[0]) == true)
                    {
                        return Encoding.ASCII.GetString(cardInfo, 0, 50).TrimEnd('\0');
                    }
                }
                return "";
            }
            catch (Exception)
            {
                // On failure an empty string is returned, as when no card is found.
                return "";
            }
        }
        #endregion

        #region WIFI 配置信息清除
        //清除wifi配置信息
        public static bool ClearFirstAPInfo()
        {
            try
            {
                if (PosModule.SpIsWIFILoaded() == (int)ELoadFlag.Loaded)
                {
                    // False is returned both when WiFi is not loaded and when the call throws, so
                    // false does not show which of these happened.
                    return PosModule.ClearFirstAPInfo();
                }
            }
            catch (Exception)
            { }
            return false;
        }

 
        #endregion
    }
}
