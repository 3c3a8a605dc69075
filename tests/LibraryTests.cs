/*
 * Drives each device library class against scripted readings and checks what it returns and the
 * exact lines it appends to the action log. Most tests begin with Device.Readings, which swaps the
 * readings file in one step and empties the log, so a log assertion sees only later calls. Test
 * parallelization is off for the assembly, so the shared readings file, the log and the static
 * utilities serve one test at a time. Timer-driven behaviour is checked by polling with Wait.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Xunit;
using ZenbeNia.Device;
using ZenbeNia.Device.Battery;
using ZenbeNia.Device.Cashbox;
using ZenbeNia.Device.Core;
using ZenbeNia.Device.Net;
using ZenbeNia.Device.Print;
using ZenbeNia.Device.Scan;

namespace ZenbeNia.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Spins for up to ten seconds and ignores SpinUntil's result, so a timeout shows up only
        /// as a failing assert after it.
        /// </summary>
        static void Wait(Func<bool> condition)
        {
            SpinWait.SpinUntil(condition, 10000);
        }

        [Fact]
        public void BatteryUtilityBandsTheVoltageAndRaisesItsThreeEvents()
        {
            Device.Readings("battery_mv=4200\npower=0\n");
            BatteryUtility battery = new BatteryUtility(60000);
            // Handlers are attached after this pause, so whatever the watcher raises while
            // starting is not recorded in seen.
            Thread.Sleep(200);
            List<string> seen = new List<string>();
            // Each handler locks seen because the events may be raised on a thread other than the
            // test's.
            battery.BatteryChanged += (v, s) => { lock (seen) seen.Add(v + " " + s); };
            battery.BatteryCompleted += (v, s) => { lock (seen) seen.Add("completed"); };
            battery.LowBattery += (v, s) => { lock (seen) seen.Add("low"); };
            // Later subscribers don't keep the earlier ones from hearing the events.
            battery.BatteryCompleted += (v, s) => { };
            battery.LowBattery += (v, s) => { };
            // Seven readings give eight entries: 4200, 4000, 3800, 3700 and 3600 mV on battery
            // step from xHigh down to xLow, 3600 also raises low, 3800 on mains gives Normal AC,
            // and 4200 on mains gives completed.
            string[] expected = { "xHigh Battery", "High Battery", "Normal Battery", "Low Battery", "xLow Battery", "low", "Normal AC", "completed" };
            // Each string finishes the battery_mv line and adds a power line, 0 for battery and 1
            // for mains.
            string[] readings = { "4200\npower=0", "4000\npower=0", "3800\npower=0", "3700\npower=0", "3600\npower=0", "3800\npower=1", "4200\npower=1" };
            foreach (string reading in readings)
            {
                int count = seen.Count;
                Device.Readings("battery_mv=" + reading + "\n");
                battery.ChangeTime(60000);
                // At 3600 mV the low event follows xLow Battery, so a last entry of xLow Battery
                // keeps the loop waiting until low arrives.
                Wait(() => seen.Count > count && (seen.Last() != "xLow Battery"));
            }
            Assert.Equal(expected, seen);
            Assert.Equal(4200u, battery.BValue);

            battery.StopWatch();
            Device.Readings("battery_mv=3800\npower=0\n");
            // After StopWatch the properties must still answer from the 3800 mV battery reading
            // just written.
            Assert.Equal(PowerStatus.Battery, battery.Powerstatus);
            Assert.Equal(BatvalueEnum.Normal, battery.BatteryValue);
            battery.StartWatch();
            battery.StopWatch();
        }

        [Fact]
        public void CashierOpensTheDrawer()
        {
            Device.Readings();
            Cashier.Open();
            // The log must hold only the drawer command, so Open makes no other device call.
            Assert.Equal("SpOpenMoney\n", Device.Log);
        }

        [Fact]
        public void ScreenRotateKnowsTheModelAndTogglesTheOrientation()
        {
            Device.Readings();
            Assert.Equal(ScreenRotate.T20ScreenSize, ScreenRotate.GetCurrentScreenSize());
            ScreenRotate.SetScreenDisplayVitycal();
            Assert.Equal("", Device.Log);
            ScreenRotate.RotateScreen();
            ScreenRotate.RotateScreen();
            // Two rotations must log opposite orientations; the pattern accepts either starting
            // state, 0 then 1 or 1 then 0.
            Assert.Matches("^ChangeDisplaySettingsEx orientation=(0\nChangeDisplaySettingsEx orientation=1|1\nChangeDisplaySettingsEx orientation=0)\n$", Device.Log);
        }

        [Fact]
        public void SysReadsTheDeviceAndActsOnIt()
        {
            Device.Readings();
            // The sample's nk=1 makes Initilize return 1; the getters that follow log nothing, as
            // the full log at the end shows.
            Assert.Equal(1, Sys.Initilize());
            Assert.True(Sys.IsSupoinNK());
            Assert.Equal("SN42", Sys.SerialNumber());
            Assert.Equal("460001234567890", Sys.GetSimCardImsi());
            Assert.Equal(301, Sys.GetCoreVersion());
            Assert.Equal(2, Sys.GetSpGetSysVersion());
            Assert.True(Sys.SetSystemTime(new DateTime(2026, 12, 14, 8, 30, 5)));
            Sys.EnterSleep();
            Sys.AutoSleep(true);
            Sys.AutoSleep(false);
            Sys.LCDClose();
            Sys.LCDOpen();
            Sys.SpSetLCDBackLight(80);
            // SoundConfig is logged as control panel 10, and SetVibrate(2) as two SpSingleVibrate
            // lines.
            Sys.ShowControlPanel(ControlPanelProperties.SoundConfig);
            Sys.SetVibrate(2);
            Sys.SetBeeper(1);
            Sys.SetCurrentIM(4);
            Assert.Equal(4, Sys.GetCurrentIM(0));
            Sys.TastBarVisible(true);
            Sys.ShutDownPower();
            Sys.Deinitilize();
            // The whole log is compared, so any extra, missing or reordered device call fails the
            // test.
            Assert.Equal("SpHardWareInit\nSpSetTime 2026-12-14 08:30:05\nSpSleep\nSpAutoSleepEN\nSpAutoSleepDI\nSpCloseLCD\nSpOpenLCD\nSpSetLCDBackLight 80\n"
                + "SpCallControlPanel 10\nSpSingleVibrate\nSpSingleVibrate\nSpBeeper 1\nSpSetCurrentIM 4\nShowWindow 0x7a5b show\nSpPowerOffSystem\nSpHardWareDeInit\n", Device.Log);
        }

        [Fact]
        public void SysRefusesAnUnsupportedPlatformAndReadsEmptyValues()
        {
            Device.Readings("nk=0\n");
            // With nk=0 Initilize throws, and the readers then give empty strings for absent keys
            // without logging anything, not even the hardware init.
            Assert.Throws<Exception>(() => Sys.Initilize());
            Assert.Equal("", Sys.SerialNumber());
            Assert.Equal("", Sys.GetSimCardImsi());
            Assert.Equal("", Device.Log);
        }

        [Fact]
        public void SysSetShortcutWritesTheEntryOnce()
        {
            string before = Environment.CurrentDirectory;
            // A fresh temporary directory is made current for the test and is restored in finally,
            // even when an assert fails.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            try
            {
                Assert.True(Sys.SetShortcut("Demo"));
                // A second call for the same name still returns true but must not add a second
                // line, which the Single assert over the file's lines checks.
                Assert.True(Sys.SetShortcut("Demo"));
                string entries = File.ReadAllText(@"\ResidentFlash\SHOTCUT.txt", Encoding.Default);
                Assert.Single(entries.Split('\n'), l => l.StartsWith("\\windows\\桌面\\Demo.lnk\t\""));
            }
            finally
            {
                Environment.CurrentDirectory = before;
            }
        }

        [Fact]
        public void NetworkUtilityBandsDialsListensAndChecksOnline()
        {
            // Trace of the bands: 99 and 33 give NoConnect like 0, 28 gives xHigh, 25 and 20 High,
            // 16 Normal, 10 Low and 3 xLow.
            Assert.Equal(new[] { SemaphoreType.NoConnect, SemaphoreType.NoConnect, SemaphoreType.xHigh, SemaphoreType.High, SemaphoreType.High, SemaphoreType.Normal, SemaphoreType.Low, SemaphoreType.xLow, SemaphoreType.NoConnect },
                new[] { 99, 33, 28, 25, 20, 16, 10, 3, 0 }.Select(NetworkUtility.GetSemaphore).ToArray());

            // Disconnects before any handler is attached, so the event lists start empty whatever
            // state the shared instance was left in.
            NetworkUtility.DisConnectNet();
            List<string> events = new List<string>(), messages = new List<string>();
            NetworkUtility.Instance().OnConnecting += (m, s) => events.Add("OnConnecting " + m + " " + s);
            NetworkUtility.Instance().OnConnected += (m, s) => events.Add("OnConnected " + m + " " + s);
            NetworkUtility.Instance().OnDisconnecting += (m, s) => events.Add("OnDisconnecting " + m + " " + s);
            NetworkUtility.Instance().OnDisonnected += (m, s) => events.Add("OnDisonnected " + m + " " + s);
            NetworkUtility.Instance().ShowMessageEvent += messages.Add;
            Device.Readings(Device.Sample.Replace("signal=16", "signal=3"));
            List<SemaphoreType> bands = new List<SemaphoreType>();
            NetworkSemaphoreHandler handler = b => { lock (bands) bands.Add(b); };
            NetworkUtility.Instance().OnSemaphoreChanged += handler;
            NetworkUtility.Instance().OnSemaphoreChanged += b => { };
            // The dialled signal, 3 from the readings, comes back through ref, and OnConnected
            // carries the same 3.
            int signal = 0;
            Assert.True(NetworkUtility.ConnectGprsNet(ref signal));
            Assert.Equal(3, signal);
            Assert.True(NetworkUtility.IsConnected);
            Device.Readings(Device.Sample.Replace("signal=16", "signal=25"));
            // After the interval change the test waits for the 25 reading to arrive as a High band
            // and as CurrentSemaphore.
            NetworkUtility.ChangeListeningTime(30000);
            Wait(() => bands.Contains(SemaphoreType.High));
            Assert.Contains(SemaphoreType.High, bands);
            Assert.Equal(25, NetworkUtility.CurrentSemaphore);

            // Disconnecting clears CurrentSemaphore to 0; OnDisconnecting still reports 25 and
            // OnDisonnected 0, as the event list below shows.
            NetworkUtility.DisConnectNet();
            Assert.False(NetworkUtility.IsConnected);
            Assert.Equal(0, NetworkUtility.CurrentSemaphore);
            // With dial_result=0 the dial fails, ConnectNet returns false and only OnConnecting is
            // raised for it.
            Device.Readings(Device.Sample.Replace("dial_result=1", "dial_result=0"));
            Assert.False(NetworkUtility.ConnectNet());
            Assert.False(NetworkUtility.IsConnected);
            NetworkUtility.Instance().OnSemaphoreChanged -= handler;
            Assert.Equal(new[] { "OnConnecting 正在连接网络 0", "OnConnected 网络已连接 3", "OnDisconnecting 正在断开网络 25", "OnDisonnected 网络已断开 0", "OnConnecting 正在连接网络 0" }, events);
            Assert.Equal(new[] { "正在连接网络", "网络已连接", "正在断开网络", "网络已断开", "正在连接网络" }, messages);
            Device.Readings(Device.Sample + "connection=2\n");
            Assert.True(NetworkUtility.ReConnectNet());
            Assert.Equal("", Device.Log);

            Device.Readings();
            // Loopback answers, so both checks hold; the documentation-range address gets no
            // reply.
            Assert.True(NetworkUtility.IsOnline("127.0.0.1"));
            Assert.True(NetworkUtility.CheckCurrentConneting("127.0.0.1"));
            Assert.False(NetworkUtility.IsOnline("192.0.2.1"));
        }

        [Fact]
        public void PingEchoesOnLoopbackAndTimesOutElsewhere()
        {
            Device.Readings();
            Ping ping = new Ping();
            IcmpEchoReply reply = ping.Send("127.0.0.1");
            // A loopback echo must give status 0, a 64-byte payload, and the address as the
            // loopback bytes read into a uint in machine byte order.
            Assert.Equal(0u, reply.status);
            Assert.Equal(64, reply.dataSize);
            Assert.Equal(BitConverter.ToUInt32(IPAddress.Loopback.GetAddressBytes(), 0), reply.address);
            Assert.Equal(0u, ping.Send("localhost", 1000).status);
            Assert.Equal(11010u, ping.Send(IPAddress.Parse("192.0.2.1")).status);
            // Assert.Throws needs the exact type: an empty host gives ArgumentNullException and an
            // unresolvable name a plain Exception.
            Assert.Throws<ArgumentNullException>(() => ping.Send(""));
            Assert.Throws<Exception>(() => ping.Send("no-such-host.invalid"));
            ((IDisposable)ping).Dispose();
        }

        [Fact]
        public void WifiUtilityLoadsListensNamesTheCardAndClearsTheAp()
        {
            Device.Readings();
            // With WiFi closed, the card name is empty and clearing fails; a reset then leaves
            // SpWifiLoad at 1.
            WifiUtility.CloseWifiNet();
            Assert.Equal("", WifiUtility.GetFirstWirelessCard());
            Assert.False(WifiUtility.ClearFirstAPInfo());
            WifiUtility.ResetWifiNet();
            Assert.Equal(1, WifiUtility.SpWifiLoad);
            WifiUtility.OpenWifiNet();
            WifiUtility.ResetWifiNet();
            Assert.Equal("WLAN1", WifiUtility.GetFirstWirelessCard());
            Assert.True(WifiUtility.ClearFirstAPInfo());
            // EndsWith skips the first reset's lines; the tail is the open's load, the reset's
            // unload and reload, then the clear.
            Assert.EndsWith("SpWifiAutoLoader loaded\nSpWifiAutoLoader unloaded\nSpWifiAutoLoader loaded\nClearFirstAPInfo cleared\n", Device.Log);

            List<int> bars = new List<int>();
            WIFISemaphoreHandler handler = b => { lock (bars) bars.Add(b); };
            WifiUtility.Instance().OnWifiSemaphoreChanged += handler;
            WifiUtility.Instance().OnWifiSemaphoreChanged += b => { };
            // Listening is on only until the first bar count arrives, and the handler is then
            // removed.
            WifiUtility.IsListen = true;
            Wait(() => bars.Count > 0);
            WifiUtility.IsListen = false;
            WifiUtility.Instance().OnWifiSemaphoreChanged -= handler;
            // The sample's -72 must map to 3 bars, while RealSemph keeps the raw -72.
            Assert.Equal(3, bars[0]);
            Assert.Equal(3, WifiUtility.CurrentSemph);
            Assert.Equal(-72, WifiUtility.RealSemph);
        }

        [Fact]
        public void PrinterInitialisesByDeviceTypeAndPrints()
        {
            // Only bt_printer_com=5 is read, and GetBthPrinterCom still reports it after
            // Deinitilize.
            Device.Readings("bt_printer_com=5\n");
            Assert.Equal(0, Printer.Initilize(PrintDeviceType.Bluetooth));
            Assert.Equal(0, Printer.Initilize(PrintDeviceType.Default));
            Printer.SpSetPrinter(1);
            Printer.PrintDataString("line one");
            // The length 8 limits the send to the first eight bytes, so only RAW DATA reaches the
            // log.
            Printer.SpPrintData(Encoding.ASCII.GetBytes("RAW DATA and more"), 8);
            Printer.Deinitilize();
            Assert.Equal(5, Printer.GetBthPrinterCom());
            Assert.Equal("SpBTPrintInit\nSpPrintInit\nSpSetPrinter 1\nSpStartPrint\nSpPrinter line one\nSpEndPrint\nSpPrintData RAW DATA\nSpPrintDeInit\n", Device.Log);
        }

        [Fact]
        public void YanKePrinterPrintsTextAndBarcodes()
        {
            Device.Readings();
            Assert.Equal(0, YanKePrinter.Initilize());
            Assert.Equal(0, YanKePrinter.PrintData("小票 42"));
            // EAN13 is logged as type=74, with height 80, wide 2 and style 1 passed through.
            Assert.Equal(0, YanKePrinter.PrintBarcode(BarCodeType.EAN13, "6901234567892", 80, 2, 1));
            Assert.Equal(0, YanKePrinter.Deinitilize());
            Assert.Equal("YkInit\nYkPrintStr 小票 42\nYkPrintBarcode 6901234567892 type=74 height=80 wide=2 style=1\nYkClose\n", Device.Log);
        }

        [Fact]
        public void ZKPrinterDrawsAPageAndReadsPaperAndCover()
        {
            // zk_no_paper=1 makes CheckNoPaper return 1; no cover key is set, and CheckCoverOpened
            // returns 0.
            Device.Readings("bt_printer_com=5\nzk_no_paper=1\n");
            ZKPrinter zk = new ZKPrinter();
            Assert.True(zk.OpenPort());
            Assert.True(zk.CreatePrintPage(50, 30, false));
            zk.SetPrintPageFont("宋体", 3, 0, true, false, false);
            zk.SetDrawPen(2);
            zk.DrawPrintText(1, 2, "品名");
            // Flags are logged as 0 or 1 in the order bold, italic, underline.
            zk.DrawPrintTextEx(1.5f, 4, "价格", "黑体", 4, 90, false, true, true);
            zk.DrawPrintLine(0, 6, 50, 6, 1);
            zk.DrawPrintRectangle(0, 0, 50, 30, 1);
            Assert.True(zk.DrawPrintBarcode(2, 8, "A123", ZKPrinter.BarcodeType.BarcodeCode39, 10, 2, 0));
            zk.DrawPrintImage("logo.bmp", 1, 1, 9, 9);
            // The && chain stops at the first false, so one failing move would also leave the
            // later moves out of the log.
            Assert.True(zk.GotoMarkLabel(20) && zk.GotoMarkAny(20) && zk.GotoMarkLeft(20) && zk.GotoMarkRight(20));
            Assert.True(zk.goto_mark_lable_begin(20) && zk.goto_mark_lable_end(20));
            Assert.True(zk.PrintPage());
            zk.ClearPrintPage();
            zk.FreePrintPage();
            Assert.Equal(1, zk.CheckNoPaper());
            Assert.Equal(0, zk.CheckCoverOpened());
            zk.ClosePort();
            // Each call must be logged once, in call order, from zp_open to zp_close.
            Assert.Equal("zp_open 5 115200\nzp_page_create 50 30 0\nzp_page_set_font 宋体 3 angle=0 bold=1 italic=0 underline=0\nzp_page_set_pen 2\n"
                + "zp_draw_text 1 2 品名\nzp_draw_text_ex 1.5 4 价格 font=黑体 4 angle=90 bold=0 italic=1 underline=1\nzp_draw_line 0 6 50 6 pen=1\n"
                + "zp_draw_rect 0 0 50 30 pen=1\nzp_draw_barcode 2 8 A123 type=1 height=10 line=2 rotate=0\nzp_draw_bitmap logo.bmp 1 1 9 9\n"
                + "zp_goto_mark_label 20\nzp_goto_mark_any 20\nzp_goto_mark_left 20\nzp_goto_mark_right 20\nzp_goto_mark_lable_begin 20\nzp_goto_mark_lable_end 20\n"
                + "zp_page_print\nzp_page_clear\nzp_page_free\nzp_close\n", Device.Log);
        }

        [Fact]
        public void ZebraPrinterSendsTheZplLabelOverBluetooth()
        {
            Device.Readings();
            ZebraPrinter zebra = new ZebraPrinter("3", "00:11:22:33:44:55");
            StringBuilder label = new StringBuilder();
            // PrintStart(label, 10, 20, 400) appends ^XA^LL400^LH10,20, the length before the home
            // x,y.
            zebra.PrintStart(label, 10, 20, 400);
            zebra.SetPrintEncoding(label, "J,E:SIMSUN.FNT");
            // ScaleFont(20, 30) appends ^CF,30,20, with its two numbers in swapped order.
            zebra.ScaleFont(label, 20, 30);
            zebra.SetPrintMode(label, "N");
            zebra.AttachPrintText(label, "J", 30, 40, "货号 A1");
            zebra.PrintLine(label, 10, 80, 300, 0, 3);
            zebra.PrintEnd(label);
            zebra.PrintData(label.ToString());
            Assert.Equal("BluetoothPrinterConnection.Write 00:11:22:33:44:55 ^XA^LL400^LH10,20^CWJ,E:SIMSUN.FNT^CF,30,20^FWN^AJ^FO30,40^FD货号 A1^FS^FO10,80^GB300,0,3^FS^XZ\n", Device.Log);
        }

        [Fact]
        public void ScannerScansGivesFeedbackAndSetsTheDevice()
        {
            Device.Readings(Device.Sample.Replace("barcode=6901234567892", "barcode=二维码-QR1"));
            Scanner.Initilize();
            Assert.Equal("二维码-QR1", Scanner.StartScanDim2(ScanType.None, Encoding.UTF8));
            // The default scan turns the three Chinese characters, nine UTF-8 bytes, into nine
            // question marks, while ASCII passes through.
            Assert.Equal("?????????-QR1", Scanner.StartScan(ScanType.Sound));
            Assert.Equal("EAN13", Scanner.GetCodeType());
            Scanner.ScanSuccessSound(ScanSoundType.BeepAndMotor);
            Scanner._scansoundtype = ScanSoundType.Beep;
            Scanner.ScanErrorsSound();
            Scanner.ScanWainingSound();
            Assert.True(Scanner.SetScanBarcodeType(BarcodeType.CODE_128, true));
            Scanner.SetTrigger(2);
            Scanner.ResetScan();
            Scanner.StartScanToPc();
            Scanner.Deinitilize();
            Assert.Equal("SpScanPwrOn\nSpScanReminder 2\nSpBeeper 1\nSpSingleVibrate\nSpBeeper 0\nPlaySound memory 1644 bytes\n"
                + "SpSetScanCode 10 1 0\nSpSetTrigger 2\nSpReSetScan\nSpScanToPC\nSpScanPwrOff\n", Device.Log);
            // With Dim2BarLen 0 the scan returns the error text; the static length is then set
            // back to 2048 for the scans of other tests.
            Scanner.Dim2BarLen = 0;
            Assert.Equal("Scan Error!", Scanner.StartScan());
            Scanner.Dim2BarLen = 2048;
        }

        [Fact]
        public void ScannerNamesTheSymbologies()
        {
            // Codes 65 and 84 have no name and give an empty string, and 0 gives Unknow.
            Assert.Equal(new[] { "Unknow", "EAN13", "QR Code", "汉信码", "Signature Capture", "", "STRT 2 of 5", "Cue Code", "" },
                new[] { 0, 12, 19, 45, 60, 65, 71, 83, 84 }.Select(Scanner.GetCodeType));
        }

        [Fact]
        public void ScannerRfidReadsTheTagListAndClearsIt()
        {
            // Thirty tags, each a fixed prefix plus a two-digit index, joined with #.
            string many = string.Join("#", Enumerable.Range(0, 30).Select(i => "E20034120123456789" + i.ToString("D2")));
            Device.Readings("rfid_tags=" + many + "\n");
            Assert.Equal(1, ScannerRfid.Initilize());
            Assert.True(ScannerRfid.SetScanConfig(RFIDScanLen.MaxLength, RFIDScanQty.ManyQtyAll));
            Assert.True(ScannerRfid.StartScanThread(true));
            Assert.Equal(many.Split('#'), ScannerRfid.ReadRFIDList());
            Assert.True(ScannerRfid.StopScanThread());
            ScannerRfid.Deinitilize();
            // StartScanThread logs a stop and a list clear before the start.
            Assert.Equal("SpRPwrOn\nSpRConfig 2 2\nSpRStopScan\nSpRClearList\nSpRStartScan\nSpRStopScan\nSpRPwrOff\n", Device.Log);

            Device.Readings("rfid_tags=TOO_MANY_TAGS\n");
            // TOO_MANY_TAGS makes the read throw a plain Exception carrying the message shown.
            Assert.Equal("标签数过多", Assert.Throws<Exception>(() => ScannerRfid.ReadRFIDList()).Message);
        }

        [Fact]
        public void SoundPlayPlaysBuiltInSoundsAndFiles()
        {
            Device.Readings();
            SoundPlay.Play(SoundType.ScanValun);
            SoundPlay.Play("/sounds/done.wav");
            Assert.Equal("PlaySound memory 1644 bytes\nPlaySound /sounds/done.wav\n", Device.Log);
        }
    }
}
