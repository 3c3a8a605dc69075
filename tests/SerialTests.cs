/*
 * Checks two serial-port users against a pseudo-terminal pair that socat creates in a new
 * temporary directory. The code under test opens the COM3 link, and the test reads what arrives at
 * the peer link. xUnit makes an instance per test, so each test starts its own socat, which
 * Dispose kills.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using Xunit;
using ZenbeNia.Device.Print;
using ZenbeNia.Device.Wireless;

namespace ZenbeNia.Tests
{
    /// <summary>
    /// The serial line runs over a socat pseudo-terminal pair; the test run preloads
    /// stubs/build/libptyioctl.so so that Mono can open it.
    /// </summary>
    public class SerialTests : IDisposable
    {
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        readonly Process socat;

        public SerialTests()
        {
            socat = Process.Start("socat", string.Format("pty,raw,echo=0,link={0}/COM3 pty,raw,echo=0,link={0}/peer", dir));
            // Waits up to 5000 ms for both links; the result is ignored, so a slow start shows up
            // later as an open failure.
            SpinWait.SpinUntil(() => File.Exists(dir + "/COM3") && File.Exists(dir + "/peer"), 5000);
        }

        public void Dispose()
        {
            socat.Kill();
        }

        [Fact]
        public void BluetoothSendsALineAndRawBytesToTheOtherEnd()
        {
            Bluetooth bluetooth = new Bluetooth();
            bluetooth.SetPortName(dir + "/COM3");
            bluetooth.SetBaudRate(115200);
            bluetooth.Open();
            Assert.True(bluetooth.PrintLine("HELLO"));
            Assert.True(bluetooth.PrintData(new byte[] { 0x1b, 0x40, 0x41 }));
            bluetooth.Close();

            using (SerialPort peer = new SerialPort(dir + "/peer") { ReadTimeout = 2000 })
            {
                peer.Open();
                // 9 bytes: "HELLO" plus the newline expected from PrintLine, then the 3 raw bytes.
                byte[] received = new byte[9];
                // Read can return fewer bytes than asked, so the loop repeats; each Read times out
                // after 2000 ms.
                for (int n = 0; n < received.Length; )
                    n += peer.Read(received, n, received.Length - n);
                Assert.Equal("HELLO\n\u001b@A", Encoding.ASCII.GetString(received));
            }
        }

        [Fact]
        public void ZebraPrinterOpensAndClosesItsComPort()
        {
            string before = Environment.CurrentDirectory;
            // Makes the temp directory, which holds the COM3 link, the current directory; finally
            // restores it even if opening throws.
            Environment.CurrentDirectory = dir;
            try
            {
                ZebraPrinter zebra = new ZebraPrinter("3", "00:11:22:33:44:55");
                zebra.OpenZebraPort();
                zebra.CloseZebraPort();
            }
            finally
            {
                Environment.CurrentDirectory = before;
            }
        }
    }
}
