/*
 * Tracks a modem data link and its signal strength through static state that every caller shares.
 * ConnectGprsNet and ConnectNet skip dialing when the device reports an active session (query
 * result 2). Otherwise they raise a connecting event, start a thread-pool timer that polls the
 * signal, dial, and record the result in IsConnected; DisConnectNet reverses these steps. The
 * timer callback maps each raw reading to a SemaphoreType and raises OnSemaphoreChanged only when
 * the level changes. Connection events reach only handlers registered on the object from
 * Instance(), so Instance() must be called before connecting for them to fire. IsOnline and
 * CheckCurrentConneting judge reachability by pinging hosts.
 */
using System;
using System.Windows.Forms;

namespace ZenbeNia.Device.Net
{
    public class NetworkUtility:DeviceMessager
    {
        /// <summary>
        /// Set lazily by Instance(). RaiseNetEvent reads it, so connection events and messages are
        /// silent while it is null.
        /// </summary>
        private static NetworkUtility _instance = null;

        /// <summary>
        /// These four handler lists belong to each object, but only the ones on the Instance()
        /// object are ever raised.
        /// </summary>
        private NetworkMessageHandler _connecting;
        private NetworkMessageHandler _connected;
        private NetworkMessageHandler _disconnecting;
        private NetworkMessageHandler _disconnected;

        /// <summary>
        /// One shared Ping object serves every IsOnline and CheckCurrentConneting call.
        /// </summary>
        private static Ping _ping = new Ping();
        /// <summary>
        /// Default host for IsOnline() and ListeningIpName. The parameterless CheckCurrentConneting
        /// uses its own fixed list instead.
        /// </summary>
        private static string _ip = "www.baidu.com";
        private static bool _listen = true;
        private static int _Timeout = 3000;
        private static bool _canPing = true;

        /// <summary>
        /// Creates the object on first call without locking. The constructor is public, so other
        /// instances can exist, but they never receive connection events.
        /// </summary>
        public static NetworkUtility Instance()
        {
            if (_instance == null)
            {
                _instance = new NetworkUtility();
            }
            return _instance;
        }

        /// <summary>
        /// 是否可以PiNg
        /// </summary>
        public static bool CanPing{
            get{
                return _canPing;
            }
            set{
                _canPing = value;
            }
        }

        /// <summary>
        /// 是否监听信号
        /// </summary>
        public bool CanListenSignal
        {
            get
            {
                return _listen;
            }
            set
            {
                _listen = value;
            }
        }

        /// <summary>
        /// 监听时的IP
        /// </summary>
        public string ListeningIpName
        {
            get
            {
                return _ip;
            }
            set
            {
                _ip = value;
            }
        }

        public NetworkUtility() { }

        /// <summary>
        /// Static, so subscribing to OnSemaphoreChanged on any instance adds to one shared list,
        /// unlike the four connection events.
        /// </summary>
        private static NetworkSemaphoreHandler _semaphorechanged;

        /// <summary>
        /// 发生信号改变事件
        /// </summary>
        public event NetworkSemaphoreHandler OnSemaphoreChanged
        {
            add
            {
                _semaphorechanged += value;
            }
            remove
            {
                _semaphorechanged -= value;
            }
        }

        public event NetworkMessageHandler OnConnecting
        {
            add { _connecting += value; }
            remove { _connecting -= value; }
        }

        public event NetworkMessageHandler OnConnected
        {
            add { _connected += value; }
            remove { _connected -= value; }
        }

        public event NetworkMessageHandler OnDisconnecting
        {
            add { _disconnecting += value; }
            remove { _disconnecting -= value; }
        }

        public event NetworkMessageHandler OnDisonnected
        {
            add { _disconnected += value; }
            remove { _disconnected -= value; }
        }

        /// <summary>
        /// Last raw signal value. It is written by the Semaphore getter, by the dial through ref,
        /// and reset to 0 on disconnect. CurrentSemaphore returns it without a fresh device read.
        /// </summary>
        private static int cursemap = 0;

        /// <summary>
        /// 当前信号
        /// </summary>
        public static int CurrentSemaphore
        {
            get { return cursemap; }
        }

        /// <summary>
        /// A public field, so outside code can also overwrite the value IsConnected reports.
        /// </summary>
        public static bool isConnect=false;
        /// <summary>
        /// 联网状态
        /// </summary>
        public static bool IsConnected {
            get { return isConnect; }
        }

        /// <summary>
        /// 信号
        /// </summary>
        public static int Semaphore
        {
            get
            {
                // Every read queries the device. A failing read yields 0, which GetSemaphore maps
                // to NoConnect.
                try
                {
                    cursemap = PosModule.SpReadSignal();
                }
                catch { cursemap = 0; }
                
                return cursemap;
            }
        }

        /// <summary>
        /// 开始监听信号
        /// </summary>
        private static void StartListening() {
            // The interval is in milliseconds, so the signal is polled every 30 seconds.
            StartListening(30000);
        }

        /// <summary>
        /// 开始监听信号
        /// </summary>
        private static void StartListening(int interval)
        {
            if (timer==null)
            {
                // A due time of 0 makes the first poll run at once on a thread-pool thread.
                timer = new System.Threading.Timer(_OnsemaphoreChanged, null, 0, interval);
            }
            else {
                ChangeListeningTime(interval);
            }
        }

        /// <summary>
        /// 改变监听信号时间
        /// </summary>
        public static void ChangeListeningTime(int interval)
        {
            // Before the first connect there is no timer to change.
            if (timer != null)
                timer.Change(0, interval);
        }

        /// <summary>
        /// 停止监听信号
        /// </summary>
        private static void StopListening()
        {
            if(timer!=null){
                // An infinite due time suspends the timer without disposing it, so StartListening
                // can resume it with Change.
                timer.Change(System.Threading.Timeout.Infinite,0);
            }
        }
        
        /// <summary>
        /// Starts at NoConnect, so a first poll that finds no signal raises no event.
        /// </summary>
        private static SemaphoreType oldSemaph = SemaphoreType.NoConnect;
        private static System.Threading.Timer timer = null;

        private static void _OnsemaphoreChanged(object obj)
        {
            // Every tick also updates cursemap through the Semaphore getter.
            SemaphoreType newSemaph = GetSemaphore(Semaphore);
            if (oldSemaph != newSemaph)
            {
                oldSemaph = newSemaph;
                
                if (_semaphorechanged != null)
                {
                    // Every handler is called, once per level change, on a thread-pool thread, so
                    // Windows Forms handlers must marshal to the UI thread themselves.
                    _semaphorechanged(newSemaph);
                }
            }
        }

        /// <summary>
        /// 返回信号格状态
        /// </summary>
        /// <param name="signal"></param>
        /// <returns></returns>
        public static SemaphoreType GetSemaphore(int signal)
        {
            // 99 and anything above 32 mean no usable reading; 0 or below also gives NoConnect.
            // For example, 18 gives Normal, 10 gives Low and 25 gives High.
            if (signal == 99) { return SemaphoreType.NoConnect; };
            if (signal > 32) return SemaphoreType.NoConnect;
            // Boundaries are inclusive: 32 gives xHigh, 20 gives High, 8 gives Low and 7 gives
            // xLow.
            if (signal >= 28)
            {
                return SemaphoreType.xHigh;
            }
            else if (signal >= 20)
            {
                return SemaphoreType.High;
            }
            else if (signal >= 15)
            {
                return SemaphoreType.Normal;
            }
            else if (signal >= 8)
            {
                return SemaphoreType.Low;
            }
            else if (signal >= 1)
            {
                return SemaphoreType.xLow;
            }
            else
            {
                return SemaphoreType.NoConnect;
            }
        }
        
        /// <summary>
        /// 检测网络情形
        /// </summary>
        /// <returns></returns>
        public static bool IsOnline()
        {
            return IsOnline(_ip);
        }

        /// <summary>
        /// 检测网络情形
        /// </summary>
        /// <returns></returns>
        public static bool IsOnline(string ipOrName)
        {
            try
            {
                // A status of 0 counts as reachable. Any exception from Send is reported as
                // offline.
                return _ping.Send(ipOrName, _Timeout).status == 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        ///     判断当前是否在连接（离线状态）
        /// </summary>
        /// <returns></returns>
        public static bool CheckCurrentConneting()
        {
            bool online=false;
            try
            {
                // Each attempt queries the device first and returns true at once when a session is
                // active. Otherwise the two fixed addresses and then the fixed host name are
                // pinged until one answers.
                online = CheckCurrentConneting("203.0.113.10");
                if (!online)
                {
                    online = CheckCurrentConneting("203.0.113.20");
                }
                if (!online)
                {
                    online = CheckCurrentConneting("www.baidu.com");
                }
            }
            catch
            {
                // Reached only if an attempt above throws, for example from the connection query.
                // The same three targets are then retried with the two addresses swapped.
                online = CheckCurrentConneting("203.0.113.20");
                if (!online)
                {
                    online = CheckCurrentConneting("203.0.113.10");
                }
                if (!online)
                {
                    online = CheckCurrentConneting("www.baidu.com");
                }
            }
            return online;
        }

        /// <summary>
        ///     判断当前是否在连接（离线状态）
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        ///     查询通讯状态，返回 2 表示通讯中
        /// </remarks>
        public static bool CheckCurrentConneting(string ipOrName)
        {
            // Result 2 means a session is already in progress, which counts as online without
            // pinging.
            int connection = PosModule.SpQueryConnections();

            if (connection == 2)//如果是通讯中的话
            {
                return true;
            }
            int status = 1;
            if (string.IsNullOrEmpty(ipOrName)) {
                // A null or empty target falls back to the same host that _ip starts with.
                ipOrName = "www.baidu.com";
            }
            try
            {
                status = (int)_ping.Send(ipOrName, _Timeout).status;
            }
            catch
            {
                // Status 1 stands in for any failure, so an exception reads as not connected.
                status = 1;
            }
            return status == 0;
        }

        /// <summary>
        /// 当前通讯状态
        /// </summary>
        /// <returns></returns>
        private static int CurrentConnection()
        {
            return PosModule.SpQueryConnections();
        }
        
        /// <summary>
        /// 建立Modem连接
        /// </summary>
        public static bool ConnectGprsNet(ref int pSignal)
        {
            // 0 通讯失败；1 通讯正经（循环询问此指令直到断开连接或接收到正确数据包才退出）；
            // 2 继续发送通讯指令和数据；3 本次数据包接收成功，等待SAM卡处理数据；4 SAM卡处理成功
            int lnResult = 0;
            int connection = PosModule.SpQueryConnections();
            // With a session already active, the method returns true without dialing, raising
            // events or updating pSignal and IsConnected.
            if (connection == 2)
            {
                return true;
            }

            RaiseNetEvent("正在连接网络", n => n._connecting);
            try
            {
                // The timer is started, or reset to fire at once, before the dial whether or not
                // CanListenSignal is set.
                StartListening();
                // The dial writes the signal reading into cursemap, which is then copied to the
                // caller.
                lnResult = PosModule.SpGPRSConnect(ref cursemap);
                pSignal = cursemap;
                // IsConnected follows the dial's result.
                isConnect = lnResult == 1;
                
                if (_listen)
                {
                    if (_semaphorechanged != null)
                    {
                        // This second call, made only when listening is on and signal handlers
                        // exist, fires the timer again right away and restarts its 30-second
                        // period.
                        StartListening();
                    }
                }
            }
            catch
            {
                isConnect = false;
                // A throwing dial leaves IsConnected false and raises no connected event.
                return false;
            }

            if (lnResult == 1)
                RaiseNetEvent("网络已连接", n => n._connected);
            return lnResult == 1;

        }

        /// <summary>
        /// Same steps as ConnectGprsNet, but the caller gets no signal value back.
        /// </summary>
        public static bool ConnectNet()
        {
            // 0 通讯失败；1 通讯正经（循环询问此指令直到断开连接或接收到正确数据包才退出）；
            // 2 继续发送通讯指令和数据；3 本次数据包接收成功，等待SAM卡处理数据；4 SAM卡处理成功
            int lnResult = 0;
            int connection = PosModule.SpQueryConnections();
            if (connection == 2)
            {
                return true;
            }

            RaiseNetEvent("正在连接网络", n => n._connecting);
            try
            {
                StartListening();
                lnResult = PosModule.SpGPRSConnect(ref cursemap);
                isConnect = lnResult == 1;

                if (_listen)
                {
                    if (_semaphorechanged != null)
                    {
                        StartListening();
                    }
                }
            }
            catch
            {
                isConnect = false;
                return false;
            }
            if (lnResult == 1)
                RaiseNetEvent("网络已连接", n => n._connected);
            return lnResult == 1;
        }

        public static void DisConnectNet()
        {
            int connection = PosModule.SpQueryConnections();
            // No disconnect is attempted while a session is in progress (result 2): nothing
            // changes and no events are raised.
            if (connection == 2)
            {
                return;
            }
            RaiseNetEvent("正在断开网络", n => n._disconnecting);
            // The polling timer is paused only when CanListenSignal is true; otherwise it keeps
            // polling after the link drops.
            if (_listen)
            {
                StopListening();
            }
            PosModule.SpGPRSDisConnect();
            isConnect = false;
            // Both values are reset before the disconnected event, so its handlers receive signal
            // 0. oldSemaph is not reset, so after a reconnect an event fires only if the level
            // differs from the last one seen.
            cursemap = 0;
            RaiseNetEvent("网络已断开", n => n._disconnected);
        }

        /// <summary>
        /// 在Instance()的实例上触发连接事件，并显示同一消息
        /// </summary>
        private static void RaiseNetEvent(string message, Func<NetworkUtility, NetworkMessageHandler> pickEvent)
        {
            if (_instance == null)
            {
                return;
            }
            // The selector reads an instance handler field from this static method. Each handler
            // receives the message and the current cursemap.
            NetworkMessageHandler handler = pickEvent(_instance);
            if (handler != null)
            {
                handler(message, cursemap);
            }
            _instance.ShowMessage(message);
        }

        public static bool ReConnectNet() {
            // If a session is active or any fixed host answers a ping, this returns true without
            // dialing and without touching IsConnected.
            if (CheckCurrentConneting()) {
                return true;
            }
            return ConnectNet();
        }

    }
}
