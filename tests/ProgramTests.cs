/*
 * Opens the program's forms in-process and works them through Device's helpers as a user would:
 * clicking named controls, pressing keys, setting text and list choices, and catching message
 * boxes or child forms with Device.Modal. Each test then checks label texts and the device calls
 * in the action log. Readings written mid-test change what the next click sees, and
 * Device.Readings also empties the log, so later checks see only later calls. Forms are closed at
 * the end so their closing steps run before the next test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using ZenbeNia.Device;
using ZenbeNia.Device.Battery;
using ZenbeNia.Device.Example;
using ZenbeNia.Device.Net;
using ZenbeNia.DeviceTest2;

namespace ZenbeNia.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void MenuTilesOpenEachScreenAndEscapeClosesThem()
        {
            Device.Readings();
            FrmMenu menu = Device.Show<FrmMenu>();
            List<string> opened = new List<string>();
            // Each tile must open its screen as a new form; Modal reports the form's type name,
            // and Escape closes it before the next tile.
            foreach (string tile in new[] { "pbSys", "pbPrint", "pbWIFI", "pbGPRS", "pbScan", "pbBattery" })
            {
                opened.Add(Device.Modal(() => Device.Click(menu, tile), screen => Device.Key(screen, Keys.Escape)));
            }
            Assert.Equal(new[] { "FrmSystem", "FrmPrint", "FrmWIFI", "FrmGprs", "FrmScan", "FrmBattery" }, opened);
            // Escape on the menu may dispose the form or only hide it, so either passes.
            Device.Key(menu, Keys.Escape);
            Assert.True(menu.IsDisposed || !menu.Visible);
        }

        [Fact]
        public void SystemScreenShowsTheReadingsAndActs()
        {
            Device.Readings();
            // The registry value that btnAllSerialNumber shows is written first, under HKLM.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Drivers\BuiltIn\SalesPIOCtr"))
                key.SetValue("SPNewVersion", "SP-2.1.7");
            FrmSystem form = Device.Show<FrmSystem>();
            Device.Click(form, "btnSerialNumber");
            Device.Click(form, "btnSysVersion");
            Device.Click(form, "btnVersion");
            Device.Click(form, "btnCheckNK");
            Device.Click(form, "btnSimCardImsi");
            Device.Click(form, "btnAllSerialNumber");
            // sys_version=2 shows as 2 (物流), and nk=1 as 合法内核.
            Assert.Equal(new[] { "SN42", "2 (物流)", "301", "合法内核", "460001234567890", "SP-2.1.7" },
                new[] { "lblSerialNumber", "lblSysVersion", "lblVersion", "lblNK", "lblSimCardImsi", "txtAllSerialNumber" }.Select(n => Device.Text(form, n)));

            // Control-panel list index 1 is logged as panel 9.
            Device.Get<ComboBox>(form, "ddlControlPanelProperties").SelectedIndex = 1;
            Device.Click(form, "btnShowControlPanel");
            Device.Get<TextBox>(form, "txtTime").Text = "2026-12-14 08:30:00";
            Assert.Equal("设置成功！", Device.Modal(() => Device.Click(form, "btnChangeSysTime")));
            // Hiding the task bar logs ShowWindow with hide.
            Device.Get<RadioButton>(form, "rdbHidden").Checked = true;
            Assert.Equal("设置成功！", Device.Modal(() => Device.Click(form, "btnTastBarVisible")));
            // The soft keyboard is logged as input method 3 and read back by name.
            Device.Get<RadioButton>(form, "rbSoftKeyboard").Checked = true;
            Device.Click(form, "btnSetCurrentIM");
            Device.Click(form, "btnCurrentIM");
            Assert.Equal("软键盘", Device.Text(form, "lblCurrentIM"));
            Device.Click(form, "btnCurrentScreenSize");
            Assert.Equal("240*320", Device.Text(form, "lblCurrentScreenSize"));
            Device.Click(form, "btnChangeToAcross");
            // Only the log from the control-panel call on is compared; the last orientation digit
            // depends on the screen's current state.
            Assert.Matches("SpCallControlPanel 9\nSpSetTime 2026-12-14 08:30:00\nShowWindow 0x7a5b hide\nSpSetCurrentIM 3\nChangeDisplaySettingsEx orientation=[01]\n$",
                Device.Log.Substring(Device.Log.IndexOf("SpCallControlPanel")));
            form.Close();
        }

        [Fact]
        public void SystemScreenClosesByEachExitButtonAndEscape()
        {
            Device.Readings();
            // null stands for pressing Escape instead of clicking a button.
            foreach (string exit in new[] { "btnExit", "btnExit1", "btnExit2", null })
            {
                FrmSystem form = Device.Show<FrmSystem>();
                if (exit == null)
                    Device.Key(form, Keys.Escape);
                else
                    Device.Click(form, exit);
                Assert.True(form.IsDisposed);
            }
            // Each of the four closes must log one SpHardWareDeInit.
            Assert.Equal(4, Device.Log.Split('\n').Count(l => l == "SpHardWareDeInit"));
        }

        [Fact]
        public void SystemScreenReportsAnIllegalKernelAnEmptyImsiAndBadTime()
        {
            Device.Readings();
            FrmSystem form = Device.Show<FrmSystem>();
            // The readings change after the form opens, so these clicks see nk=0 and no IMSI.
            Device.Readings("nk=0\n");
            Device.Click(form, "btnCheckNK");
            Assert.Equal("非法内核", Device.Text(form, "lblNK"));
            Assert.Equal("获取失败或卡不存在！", Device.Modal(() => Device.Click(form, "btnSimCardImsi")));
            // An unparseable time gives the error box and never reaches SpSetTime.
            Device.Get<TextBox>(form, "txtTime").Text = "14th of never";
            Assert.Equal("输入时间格式有误或系统错误！", Device.Modal(() => Device.Click(form, "btnChangeSysTime")));
            Assert.DoesNotContain("SpSetTime", Device.Log);
            form.Close();
        }

        [Fact]
        public void ScanKeyListsCountsAndNamesTheBarcodeWithTheChosenFeedback()
        {
            Device.Readings();
            FrmScan form = Device.Show<FrmScan>();
            // Emptying the log again means the checks below see only what the scan key adds.
            Device.Readings();
            // F20 acts as the scan key: the code goes into the list, the count and the type name.
            Device.Key(form, Keys.F20);
            Assert.Equal("6901234567892\r\n", Device.Text(form, "txtBarcode"));
            Assert.Equal("已扫描1条", Device.Text(form, "lblCount"));
            Assert.Equal("EAN13", Device.Text(form, "txtCodeType"));
            Assert.Equal("PlaySound memory 1644 bytes\n", Device.Log);

            // Feedback per hint index: 0 sound, 1 vibrate, 2 both, 3 nothing.
            string[] feedback = { "PlaySound memory 1644 bytes\n", "SpSingleVibrate\n", "PlaySound memory 1644 bytes\nSpSingleVibrate\n", "" };
            for (int hint = 0; hint < 4; hint++)
            {
                Device.Get<ComboBox>(form, "cbbHint").SelectedIndex = hint;
                Device.Readings();
                Device.Key(form, Keys.F20);
                Assert.Equal(feedback[hint], Device.Log);
            }
            // With UTF-8 chosen, the non-ASCII barcode is listed as written.
            Device.Get<ComboBox>(form, "cbbScanCode").SelectedItem = "UTF-8";
            Device.Readings(Device.Sample.Replace("barcode=6901234567892", "barcode=条码-A1"));
            Device.Key(form, Keys.F20);
            Assert.EndsWith("\r\n条码-A1\r\n", Device.Text(form, "txtBarcode"));
            // Scan types 1, 2 and 0 log triggers 2, 3 and 0.
            Device.Get<ComboBox>(form, "cbbScanType").SelectedIndex = 1;
            Device.Get<ComboBox>(form, "cbbScanType").SelectedIndex = 2;
            Device.Get<ComboBox>(form, "cbbScanType").SelectedIndex = 0;
            Assert.Equal("SpSetTrigger 2\nSpSetTrigger 3\nSpSetTrigger 0\n", Device.Log);
            // Six scans so far: the first, the four feedback ones and the UTF-8 one.
            Assert.Equal("已扫描6条", Device.Text(form, "lblCount"));

            Device.Click(form, "btnClean");
            Assert.Equal("已扫描0条", Device.Text(form, "lblCount"));
            Device.Key(form, Keys.F20);
            // After Clean and one scan, Back empties the list text.
            Device.Key(form, Keys.Back);
            Assert.Equal("", Device.Text(form, "txtBarcode"));
            Device.Key(form, Keys.Escape);
            Assert.True(form.IsDisposed);
            // Closing turns the scanner off before deinitialising the system.
            Assert.EndsWith("SpScanPwrOff\nSpHardWareDeInit\n", Device.Log);
        }

        [Fact]
        public void ScanListStartsAgainAfter101Lines()
        {
            Device.Readings();
            FrmScan form = Device.Show<FrmScan>();
            Device.Get<ComboBox>(form, "cbbHint").SelectedIndex = 3;
            Device.Get<ComboBox>(form, "cbbScanCode").SelectedIndex = 2;
            // 101 scans fill the list; the 102nd starts it afresh, so the count drops back to 1
            // and the box holds only that code.
            for (int i = 0; i < 101; i++)
                Device.Key(form, Keys.F20);
            Assert.Equal("已扫描101条", Device.Text(form, "lblCount"));
            Device.Key(form, Keys.F20);
            Assert.Equal("已扫描1条", Device.Text(form, "lblCount"));
            Assert.Equal("6901234567892\r\n", Device.Text(form, "txtBarcode"));
            form.Close();
        }

        [Fact]
        public void WifiScreenTogglesTheModuleBandsTheSignalAndClearsTheAp()
        {
            Device.Readings();
            // Loading WiFi first makes the form open in its loaded state.
            WifiUtility.OpenWifiNet();
            FrmWIFI form = Device.Show<FrmWIFI>();
            Assert.Equal("WIFI已经加载 关闭WIFI", Device.Text(form, "lblWifiAutoLoader") + " " + Device.Text(form, "btnWifiAutoLoader"));
            Device.Click(form, "btnCurrentSemaphore");
            // -72 shows as 信号一般 and, after the new reading, -80 as 信号差.
            Assert.Equal("信号一般", Device.Text(form, "lblCurrentSemaphore"));
            Device.Readings(Device.Sample.Replace("wifi_rssi=-72", "wifi_rssi=-80"));
            Device.Click(form, "btnCurrentSemaphore");
            Assert.Equal("信号差", Device.Text(form, "lblCurrentSemaphore"));
            // Pointing the ping target at loopback lets the reachability buttons report success.
            NetworkUtility.Instance().ListeningIpName = "127.0.0.1";
            foreach (string button in new[] { "btnGetFirstWirelessRssi", "btnFirstWirelessCard", "btnCanPing", "btnIsConnected" })
                Device.Click(form, button);
            Assert.Equal(new[] { "信号差", "WLAN1", "true", "已连接" },
                new[] { "lblFirstWirelessRssi", "lblFirstWirelessCard", "lblCanPing", "lblIsConnected" }.Select(n => Device.Text(form, n)));
            Assert.Equal("清除成功！", Device.Modal(() => Device.Click(form, "btnClearFirstlist")));
            // This Readings call also empties the log, so the log checked below starts at the
            // failed clear.
            Device.Readings(Device.Sample.Replace("wifi_clear=1", "wifi_clear=0"));
            Assert.Equal("清除失败！", Device.Modal(() => Device.Click(form, "btnClearFirstlist")));

            Device.Click(form, "btnWifiAutoLoader");
            Assert.Equal("WIFI关闭成功 打开WIFI", Device.Text(form, "lblWifiAutoLoader") + " " + Device.Text(form, "btnWifiAutoLoader"));
            Device.Click(form, "btnWifiAutoLoader");
            Assert.Equal("WIFI加载成功 关闭WIFI", Device.Text(form, "lblWifiAutoLoader") + " " + Device.Text(form, "btnWifiAutoLoader"));
            // The toggle unloads and then loads the module, with the label and button text
            // following each step.
            Assert.Equal("ClearFirstAPInfo failed\nSpWifiAutoLoader unloaded\nSpWifiAutoLoader loaded\n", Device.Log);
            Device.Key(form, Keys.Escape);
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void GprsScreenConnectsChecksOnlineShowsTheBaseStationAndDisconnects()
        {
            Device.Readings();
            FrmGprs form = Device.Show<FrmGprs>();
            Device.Click(form, "btnConnect");
            // Signal 16 shows as connected with medium strength.
            Assert.Equal("已连接 中等 16", Device.Text(form, "lblNetStatus") + " " + Device.Text(form, "lblReal") + " " + Device.Text(form, "lblSignal"));
            NetworkUtility.Instance().ListeningIpName = "127.0.0.1";
            Device.Click(form, "btnIsOnConnect");
            Assert.Equal("成功连接上网络", Device.Text(form, "lblMsg"));

            Device.Readings(Device.Sample.Replace("signal=16", "signal=25"));
            Device.Click(form, "BtnNetState");
            // 25 reads as 好; 99 reads as no network found, which also flips the status to not
            // connected.
            Assert.Equal("25 好", Device.Text(form, "lblSignal") + " " + Device.Text(form, "lblReal"));
            Device.Readings(Device.Sample.Replace("signal=16", "signal=99"));
            Device.Click(form, "BtnNetState");
            Assert.Equal("99 搜索不到网络 未连接", Device.Text(form, "lblSignal") + " " + Device.Text(form, "lblReal") + " " + Device.Text(form, "lblNetStatus"));

            Device.Click(form, "btnDisConnect");
            Assert.Equal("断开连接成功 未连接", Device.Text(form, "lblMsg") + " " + Device.Text(form, "lblNetStatus"));
            // The disconnect is logged with connected=0.
            Assert.Contains("SpGPRSDisConnect connected=0\n", Device.Log);
            form.Close();
        }

        [Fact]
        public void GprsScreenGivesUpAfterFourFailedDials()
        {
            Device.Readings(Device.Sample.Replace("dial_result=1", "dial_result=0"));
            FrmGprs form = Device.Show<FrmGprs>();
            // With every dial failing, the screen tries four times, shows the failure box and
            // leaves Connect enabled.
            Assert.Equal("拨号失败，请重新拨号！！", Device.Modal(() => Device.Click(form, "btnConnect")));
            Assert.Equal(4, Device.Log.Split('\n').Count(l => l.StartsWith("SpGPRSConnect")));
            Assert.True(Device.Get<Button>(form, "btnConnect").Enabled);
            form.Close();
        }

        [Fact]
        public void PrintScreenPrintsExactlyTheTypedText()
        {
            Device.Readings();
            FrmPrint form = Device.Show<FrmPrint>();
            Device.Get<TextBox>(form, "txtPrint").Text = "收据 No.42";
            Device.Click(form, "btnPrint");
            // The log is cut at SpPrintInit to skip the SpHardWareInit from the form's Load; the
            // typed text must print unchanged between start and end.
            Assert.Equal("SpPrintInit\nSpStartPrint\nSpPrinter 收据 No.42\nSpEndPrint\nSpPrintDeInit\n", Device.Log.Substring(Device.Log.IndexOf("SpPrintInit")));
            Device.Click(form, "btnExit");
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void BatteryScreenShowsLevelStatusChargingAndMessagesThenReleasesItsHandlers()
        {
            // The test holds the instance the form subscribes to, as the handler fields checked at
            // the end show.
            BatteryUtility battery = BatteryUtility.CreateInstance();
            Device.Readings("nk=1\nbattery_mv=3800\npower=0\n");
            FrmBattery form = Device.Show<FrmBattery>();
            PictureBox picture = Device.Get<PictureBox>(form, "picBattery");
            battery.ChangeTime(60000);
            // The test waits until the picture for 3800 mV on battery, 75 pixels wide, is shown.
            Device.Until(() => picture.Image != null && picture.Image.Width == 75);
            Assert.Equal(75, picture.Image.Width);
            Device.Click(form, "btnRefresh");
            Assert.Equal("电池供电状态", Device.Text(form, "lblPowerStatus"));

            // The private animation timer is read by reflection to see whether charging is
            // animated.
            Timer animation = (Timer)typeof(FrmBattery).GetField("timerBattery", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Device.Readings("battery_mv=3800\npower=1\n");
            battery.ChangeTime(60000);
            // Mains power below full charge must start the animation.
            Device.Until(() => animation.Enabled);
            Assert.True(animation.Enabled);
            Device.Readings("battery_mv=4200\npower=1\n");
            // 4200 mV on mains stops the animation and shows 充电完成.
            Assert.Equal("充电完成", Device.Modal(() => battery.ChangeTime(60000)));
            Assert.False(animation.Enabled);
            Device.Readings("battery_mv=3600\npower=0\n");
            // 3600 mV on battery shows the low-battery box.
            Assert.Equal("电量低", Device.Modal(() => battery.ChangeTime(60000)));

            form.Close();
            // After closing, the three private event fields must be null, so the form removed
            // every handler it added.
            foreach (string handler in new[] { "batchange", "batcompleted", "lowbattery" })
                Assert.Null(typeof(BatteryUtility).GetField(handler, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(battery));
        }
    }
}
