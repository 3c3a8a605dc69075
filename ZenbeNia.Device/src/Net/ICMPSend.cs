using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Net;
using System.Net.Sockets;


namespace ZenbeNia.Device.Net
{
    /// <summary>
    ///  Ping通讯包发送工具
    /// </summary>
    public class Ping : IDisposable
    {
        [DllImport("iphlpapi.dll")]
        internal static extern IntPtr IcmpCreateFile();

        [DllImport("iphlpapi.dll")]
        internal static
        extern uint IcmpSendEcho2(IntPtr icmpHandle,  /* Handle that IcmpCreateFile returned */
            IntPtr Event,                     /* Optional Event that will be signaled when ICMP echo completes */
            IntPtr apcRoutine,                /* Optionan APC Routine that will be called when ICMP echo completes */
            IntPtr apcContext,                /* Optional Context for the above APC Routine */
            uint ipAddress,                         /* Destination IP address in struct in_addr format */
            IntPtr data,                      /* Data to send in request packet */
            ushort dataSize,                     /* Length of above data */
            ref IPOptions options,           /* Structure defining Options used for request packet */
            IntPtr replyBuffer,               /* Buffer for reply messages */
            uint replySize,                        /* Size of above buffer */
            uint timeout						/* Number of milliseconds to wait for a reply */
        );

        [DllImport("iphlpapi", SetLastError = true)]
        internal static extern bool IcmpCloseHandle(IntPtr handle);

        #region common operations declaration
        
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern IntPtr LocalAlloc(uint uFlags, uint Bytes);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern IntPtr LocalFree(IntPtr hMem);

        #endregion
        private IntPtr handle = IntPtr.Zero;
        private IntPtr replyBuffer;
        private IntPtr requestBuffer;
        private bool disposed = false;

        const int DefaultSendBufferSize = 64;

        private const int GMEM_FIXED = 0x0;   // Allocates fixed memory.
        private const int LMEM_ZEROINIT = 0x40;   // Initializes memory contents to zero
        private const int LPTR = 64; // Combines LMEM_FIXED and LMEM_ZEROINIT.

        /// <summary>
        /// Ping包
        /// </summary>
        private byte[] defaultSendBuffer;
        private byte[] SendBuffer
        {
            get
            {
                if (defaultSendBuffer == null)
                {
                    defaultSendBuffer = new byte[DefaultSendBufferSize];
                    // The loop starts at 1, so the first byte stays 0 and each other byte holds
                    // its own index, from 1 to 63.
                    for (int i = 1; i < DefaultSendBufferSize; i++)
                    {
                        defaultSendBuffer[i] = (byte)i;
                    }
                }
                return defaultSendBuffer;
            }
        }
        /// <summary>
        /// 启动PING包
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public IcmpEchoReply Send(string uri)
        {
            return Send(uri, 2000);
        }
        /// <summary>
        /// 启动PING包
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public IcmpEchoReply Send(string uri, int timeout)
        {
            // Rejects an empty string before any parsing; the check compares the empty string with
            // uri and treats a result of zero or more as empty.
            if (String.Empty.CompareTo(uri) >= 0)
            {
                throw new ArgumentNullException("uri");
            }

            IPAddress address;
            try
            {
                // A literal address is tried first; only if parsing throws is the string looked up
                // as a host name, and the first IPv4 address returned is used.
                address = IPAddress.Parse(uri);
            }
            catch
            {
                try
                {
                    IPHostEntry hostEntry = Dns.GetHostEntry(uri);
                    address = hostEntry.AddressList.First(a => a.AddressFamily == AddressFamily.InterNetwork);
                }
                catch (Exception e)
                {
                    throw new Exception("Impossible to resolve host or address.", e);
                }
            }
            return Send(address, timeout);
        }
        /// <summary>
        /// 启动PING包
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public IcmpEchoReply Send(IPAddress address)
        {
            return Send(address, 3000);
        }
        /// <summary>
        /// 启动PING包
        /// </summary>
        /// <param name="address"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public IcmpEchoReply Send(IPAddress address, int timeout)
        {
            if (handle == IntPtr.Zero)
            {
                handle = IcmpCreateFile();
            }
            if (replyBuffer == IntPtr.Zero)
            {
                // The reply buffer is allocated once with 65535 bytes and kept for later calls; it
                // is released in Dispose.
                replyBuffer = LocalAlloc(LMEM_ZEROINIT, 65535); //malloc buffer for reply message
            }
            // The request buffer is allocated for each send and freed straight after, so it never
            // outlives a call.
            requestBuffer = LocalAlloc(LMEM_ZEROINIT, (uint)SendBuffer.Length);
            Marshal.Copy(SendBuffer, 0, requestBuffer, SendBuffer.Length);

            // The address bytes are read as one uint in the machine's byte order, which is how the
            // echo call takes the destination; only IPv4 addresses have the 4 bytes this reads.
            uint destination = BitConverter.ToUInt32(address.GetAddressBytes(), 0);
            IPOptions ops = new IPOptions(null);
            IcmpSendEcho2(handle, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, destination, requestBuffer, (ushort)SendBuffer.Length,
                 ref ops, replyBuffer, 65535, (uint)timeout);

            //释放请求包
            if (requestBuffer != IntPtr.Zero)
            {
                LocalFree(requestBuffer);
                requestBuffer = IntPtr.Zero;
            }
            // The reply is read from the start of the shared buffer, so the next send overwrites
            // the data behind it.
            return Marshal.PtrToStructure(replyBuffer, typeof(IcmpEchoReply)) as IcmpEchoReply;
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        protected void Dispose()
        {
            // The flag makes a second Dispose call do nothing, so neither the buffer nor the
            // handle is released twice.
            if (disposed)
                return;

            disposed = true;
            if (replyBuffer != IntPtr.Zero)
            {
                LocalFree(replyBuffer);
                replyBuffer = IntPtr.Zero;
            }
            if (handle != IntPtr.Zero)
            {
                IcmpCloseHandle(handle);
                handle = IntPtr.Zero;
            }
        }

        #region IDisposable 成员

        void IDisposable.Dispose()
        {
            this.Dispose();
            GC.SuppressFinalize(this);
        }

        #endregion
    }
    /// <summary>
    /// Ping回复包结构
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class IcmpEchoReply
    {
        /// <summary>
        /// Field order and sizes must match the native echo reply layout, because PtrToStructure
        /// fills the fields in declaration order.
        /// </summary>
        public uint address;
        public uint status;
        public uint roundTripTime;
        public ushort dataSize;
        public ushort reserved;
        public IntPtr data = IntPtr.Zero;
        public byte ttl;
        public byte tos;
        public byte flags;
        public byte optionsSize;
        public IntPtr optionsData = IntPtr.Zero;
    }

    /// <summary>
    /// Ping包数据结构Wire形式
    /// </summary>
    internal struct IPOptions
    {
        internal const int DontFragmentFlag = 0x02;
        internal const int IPOptionsSize = 8;

        internal byte ttl;
        internal byte tos;
        internal byte flags;
        internal byte optionsSize;
        internal IntPtr optionsData;


        internal IPOptions(PingOptions options)
        {
            // A null options argument gives a TTL of 128 with no flags set.
            ttl = 128;
            tos = 0;
            optionsSize = 0;
            flags = 0;
            optionsData = IntPtr.Zero;

            if (options != null)
            {
                ttl = (byte)options.Ttl;
                if (options.DontFragment)
                {
                    flags = (byte)DontFragmentFlag;
                }
            }
        }
    }

    /// <summary>
    /// IP选项类，包含通用IP选项
    /// </summary>
    public class PingOptions
    {
        private int ttl = 128;
        private bool dontFragment = false;

        /// <summary>
        ///  生存TTL有关路由指令
        /// </summary>
        public int Ttl
        {
            get { return ttl; }
            set { ttl = value; }
        }
        /// <summary>
        /// 不分包发送
        /// </summary>
        public bool DontFragment
        {
            get
            {
                return dontFragment;
            }
            set
            {
                dontFragment = value;
            }
        }
        /// <summary>
        /// 新建Ping选项
        /// </summary>
        public PingOptions()
        {
        }

        internal PingOptions(IcmpEchoReply reply)
        {
            ttl = reply.ttl;
            // Don't Fragment is read from bit 0x02 of the reply's flags.
            dontFragment = (IPOptions.DontFragmentFlag & reply.flags) > 0;
        }

        /// <summary>
        /// 新建Ping选项
        /// </summary>
        /// <param name="ttl">生存TTL有关路由指令</param>
        /// <param name="dontFragment">不分包发送</param>
        public PingOptions(int ttl, bool dontFragment)
        {
            // A TTL of zero or less is rejected; values above 255 pass this check but are cut to a
            // byte when copied into IPOptions.
            if (ttl <= 0)
            {
                throw new ArgumentOutOfRangeException("ttl");
            }
            this.ttl = ttl;
            this.dontFragment = dontFragment;
        }
    }
}
