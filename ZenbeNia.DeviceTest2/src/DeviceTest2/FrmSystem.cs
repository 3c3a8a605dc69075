/*
 * Gives a three-tab form of device checks and settings, built on the static Sys and ScreenRotate
 * calls. The Load event runs Sys.Initilize and fills in default inputs, and every close ends in
 * the Closing handler's Sys.Deinitilize, so all device calls from the buttons fall between that
 * pair. Each handler reads a control's state (radio buttons, the combo box or the time text box),
 * passes it to one device call, and puts the result in a label or a message box. Input-method
 * codes go through two matched tables: GetCurrentIMNO turns the checked radio button into a code,
 * and GetCurrentIMName turns a code read back from Sys into a name.
 */
namespace ZenbeNia.DeviceTest2
{
    using ZenbeNia.Device;
    using ZenbeNia.Device.Core;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Three tabs of device checks and settings. Each button calls straight into Sys or
    /// ScreenRotate and writes the result into the label next to it.
    /// </summary>
    public class FrmSystem : Form
    {
        private Button btnAllSerialNumber;
        private Button btnCheckNK;
        private Button btnChangeSysTime;
        private Button btnChangeToAcross;
        private Button btnCamera;
        private Button btnCurrentIM;
        private Button btnCurrentScreenSize;
        private Button btnExit;
        private Button btnExit1;
        private Button btnExit2;
        private Button btnSerialNumber;
        private Button btnSetCurrentIM;
        private Button btnShowControlPanel;
        private Button btnSimCardImsi;
        private Button btnSysVersion;
        private Button btnTastBarVisible;
        private Button btnVersion;
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and the null check in Dispose
        /// skips it.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Its item order is matched by index in btnShowControlPanel_Click.
        /// </summary>
        private ComboBox ddlControlPanelProperties;
        private Label lblCurrentIM;
        private Label lblCurrentScreenSize;
        private Label lblNK;
        private Label lblSerialNumber;
        private Label lblSimCardImsi;
        private Label lblSysVersion;
        private Label lblVersion;
        /// <summary>
        /// Each panel is its own radio group: panel1 holds the six input-method options and panel2
        /// holds the show/hide pair, so checking one button clears only its own group.
        /// </summary>
        private Panel panel1;
        private Panel panel2;
        private RadioButton rbLowercase;
        private RadioButton rbMajuscule;
        private RadioButton rbNO;
        private RadioButton rbSoftKeyboard;
        private RadioButton rbSpell;
        private RadioButton rbWrite;
        private RadioButton rdbHidden;
        private RadioButton rdbShow;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TextBox txtAllSerialNumber;
        private TextBox txtTime;

        /// <summary>
        /// Only builds controls and wires events; Sys is first touched in the Load event, not here.
        /// </summary>
        public FrmSystem()
        {
            this.InitializeComponent();
        }

        private void btnAllSerialNumber_Click(object sender, EventArgs e)
        {
            // The result goes into a text box, not a label; it is not checked, so whatever
            // Sys.FullSerialNumber returns is assigned directly.
            this.txtAllSerialNumber.Text = Sys.FullSerialNumber();
        }

        private void btnCamera_Click(object sender, EventArgs e)
        {
            try
            {
                string fileName = @"\Windows\CameraTest.exe";
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = fileName;
                    // Start throws if the program cannot be found or started; the catch below
                    // shows that message and the form stays open.
                    process.Start();
                    // WaitForExit blocks the form until the launched program ends.
                    process.WaitForExit();
                    process.Close();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private void btnCheckNK_Click(object sender, EventArgs e)
        {
            if (Sys.IsSupoinNK())
            {
                this.lblNK.Text = "合法内核";
            }
            else
            {
                this.lblNK.Text = "非法内核";
            }
        }

        private void btnChangeSysTime_Click(object sender, EventArgs e)
        {
            try
            {
                // DateTime.Parse throws on bad text. That error and any failure from SetSystemTime
                // fall into the same catch and show the same message.
                DateTime time = DateTime.Parse(this.txtTime.Text);
                // Only reached if parsing succeeded, so the success message below appears only
                // when both steps finish without throwing.
                Sys.SetSystemTime(time);
                MessageBox.Show("设置成功！");
            }
            catch (Exception)
            {
                MessageBox.Show("输入时间格式有误或系统错误！");
            }
        }

        private void btnChangeToAcross_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors from the rotation call become a message box instead of escaping the click
                // handler.
                ScreenRotate.RotateScreen();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private void btnChangeToVertical_Click(object sender, EventArgs e)
        {
            try
            {
                ScreenRotate.SetScreenDisplayVitycal();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private void btnCurrentIM_Click(object sender, EventArgs e)
        {
            // The current input-method code is turned into a readable name for the label.
            int currentIM = Sys.GetCurrentIM(0);
            // Example: a code of 4 gives the handwriting name, while a code of 7 is outside the
            // table and sets the label to an empty string.
            this.lblCurrentIM.Text = this.GetCurrentIMName(currentIM);
        }

        private void btnCurrentScreenSize_Click(object sender, EventArgs e)
        {
            Size currentScreenSize = ScreenRotate.GetCurrentScreenSize();
            // Shown as width*height, for example 240 and 320 give "240*320".
            this.lblCurrentScreenSize.Text = currentScreenSize.Width.ToString() + "*" + currentScreenSize.Height.ToString();
        }

        private void btnEnterSleep_Click(object sender, EventArgs e)
        {
            Sys.EnterSleep();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.CloseForm();
        }

        private void btnExit1_Click(object sender, EventArgs e)
        {
            this.CloseForm();
        }

        private void btnExit2_Click(object sender, EventArgs e)
        {
            this.CloseForm();
        }

        private void btnLCDClose_Click(object sender, EventArgs e)
        {
            Sys.LCDClose();
            // The panel stays dark for 0xbb8 ms (three seconds) before being turned back on. The
            // UI thread is blocked for that whole time.
            Thread.Sleep(0xbb8);
            Sys.LCDOpen();
        }

        private void btnSerialNumber_Click(object sender, EventArgs e)
        {
            this.lblSerialNumber.Text = Sys.SerialNumber();
        }

        private void btnSetCurrentIM_Click(object sender, EventArgs e)
        {
            // rbNO is checked by default, so this is 0 unless another option is picked. -1 reaches
            // SetCurrentIM only if no button in panel1 is checked.
            int currentIMNO = this.GetCurrentIMNO();
            Sys.SetCurrentIM(currentIMNO);
        }

        private void btnShowControlPanel_Click(object sender, EventArgs e)
        {
            // These indexes follow the order the items are added in InitializeComponent: dial,
            // ink, then sound. Reordering the items means changing these branches too.
            if (this.ddlControlPanelProperties.SelectedIndex == 0)
            {
                Sys.ShowControlPanel(ControlPanelProperties.NetConfig);
            }
            else if (this.ddlControlPanelProperties.SelectedIndex == 1)
            {
                Sys.ShowControlPanel(ControlPanelProperties.PenConfig);
            }
            else if (this.ddlControlPanelProperties.SelectedIndex == 2)
            {
                Sys.ShowControlPanel(ControlPanelProperties.SoundConfig);
            }
        }

        private void btnShutDownPower_Click(object sender, EventArgs e)
        {
            Sys.ShutDownPower();
        }

        private void btnSimCardImsi_Click(object sender, EventArgs e)
        {
            string text = Sys.GetSimCardImsi();
            // A null or empty result is treated as a failed read or a missing card. The label then
            // keeps its previous value.
            if (!string.IsNullOrEmpty(text))
            {
                this.lblSimCardImsi.Text = text;
            }
            else
            {
                MessageBox.Show("获取失败或卡不存在！");
            }
        }

        private void btnSysVersion_Click(object sender, EventArgs e)
        {
            // A value outside 1 to 4 leaves the label showing its previous text.
            int num = Sys.GetSpGetSysVersion();
            if (num == 1)
            {
                this.lblSysVersion.Text = "1 (渠道)";
            }
            else if (num == 2)
            {
                this.lblSysVersion.Text = "2 (物流)";
            }
            else if (num == 3)
            {
                this.lblSysVersion.Text = "3 (鞋服)";
            }
            else if (num == 4)
            {
                this.lblSysVersion.Text = "4 (药监)";
            }
        }

        private void btnTastBarVisible_Click(object sender, EventArgs e)
        {
            try
            {
                // rdbShow and rdbHidden share panel2, so checking one clears the other. rdbShow
                // starts checked.
                if (this.rdbShow.Checked)
                {
                    // If neither button were checked, no call would be made and the success
                    // message below would still be shown.
                    Sys.TastBarVisible(true);
                }
                else if (this.rdbHidden.Checked)
                {
                    Sys.TastBarVisible(false);
                }
                MessageBox.Show("设置成功！");
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private void btnVersion_Click(object sender, EventArgs e)
        {
            // The label shows the plain ToString form of whatever GetCoreVersion returns, with no
            // formatting.
            this.lblVersion.Text = Sys.GetCoreVersion().ToString();
        }

        /// <summary>
        /// All three exit buttons and the Escape key close the form through here.
        /// </summary>
        public void CloseForm()
        {
            // Close raises the Closing event, so Sys.Deinitilize runs before the form goes away.
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only on an explicit Dispose (disposing is true), not from
            // a finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // Base disposal also disposes the child controls that InitializeComponent added to the
            // form.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs on every close path: the three exit buttons, Escape, or a close from outside the
        /// form.
        /// </summary>
        private void FrmSystem_Closing(object sender, CancelEventArgs e)
        {
            // The handler never sets e.Cancel, so the close always goes ahead once device cleanup
            // has run.
            Sys.Deinitilize();
        }

        private void FrmSystem_KeyDown(object sender, KeyEventArgs e)
        {
            // The form only sees Escape while a child control has focus because KeyPreview is set
            // to true in InitializeComponent.
            if (e.KeyValue == (int)Keys.Escape)
            {
                this.CloseForm();
            }
        }

        private void FrmSystem_Load(object sender, EventArgs e)
        {
            // Sys.Initilize here is paired with Sys.Deinitilize in FrmSystem_Closing. Every button
            // handler relies on this having run first.
            Sys.Initilize();
            // Pre-fills the current time in a layout that DateTime.Parse accepts, so the set-time
            // button works without editing the text.
            this.txtTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Starts with a selection so the control-panel button does something. With index -1,
            // none of its branches would match.
            this.ddlControlPanelProperties.SelectedIndex = 0;
        }

        /// <summary>
        /// Maps input-method codes 0 to 5 to display names. Any other code returns an empty string,
        /// which clears the label.
        /// </summary>
        public string GetCurrentIMName(int currentIM)
        {
            string str = "";
            // There is no default case, so codes outside 0 to 5 leave str as the empty string set
            // above.
            switch (currentIM)
            {
                case 0:
                    str = "数字";
                    break;
                
                case 1:
                    str = "小写";
                    break;
                
                case 2:
                    str = "大写";
                    break;
                
                case 3:
                    str = "软键盘";
                    break;
                
                case 4:
                    str = "中文手写";
                    break;
                
                case 5:
                    str = "中文拼音";
                    break;
            }
            return str;
        }

        /// <summary>
        /// The codes here must match those in GetCurrentIMName. It returns -1 only when no radio
        /// button is checked; rbNO starts checked.
        /// </summary>
        public int GetCurrentIMNO()
        {
            int num = -1;
            // Checked in code order 0 to 5. Because all six buttons share panel1, at most one is
            // checked in normal use, so this order only matters if that grouping changes.
            if (this.rbNO.Checked)
            {
                num = 0;
            }
            else if (this.rbLowercase.Checked)
            {
                num = 1;
            }
            else if (this.rbMajuscule.Checked)
            {
                num = 2;
            }
            else if (this.rbSoftKeyboard.Checked)
            {
                num = 3;
            }
            else if (this.rbWrite.Checked)
            {
                num = 4;
            }
            else if (this.rbSpell.Checked)
            {
                num = 5;
            }
            return num;
        }

        /// <summary>
        /// Creates the three tab pages and their controls, sets positions and sizes, and wires each
        /// Click handler together with the form's Load, Closing and KeyDown events. Layout is
        /// suspended on every container before controls are added and resumed at the end, so the
        /// positions are applied in one pass. The combo box items are added here in the order that
        /// btnShowControlPanel_Click tests by index, and rdbShow and rbNO are set checked so each
        /// radio group starts with a selection.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.ddlControlPanelProperties = new ComboBox();
            this.btnShowControlPanel = new Button();
            this.lblSimCardImsi = new Label();
            this.btnSimCardImsi = new Button();
            this.lblNK = new Label();
            this.btnCheckNK = new Button();
            this.txtTime = new TextBox();
            this.btnChangeSysTime = new Button();
            this.btnCamera = new Button();
            this.lblVersion = new Label();
            this.btnVersion = new Button();
            this.lblSysVersion = new Label();
            this.btnSysVersion = new Button();
            this.btnExit = new Button();
            this.lblSerialNumber = new Label();
            this.btnSerialNumber = new Button();
            this.tabPage2 = new TabPage();
            this.btnExit1 = new Button();
            this.lblCurrentIM = new Label();
            this.btnCurrentIM = new Button();
            this.panel2 = new Panel();
            this.rdbHidden = new RadioButton();
            this.rdbShow = new RadioButton();
            this.btnTastBarVisible = new Button();
            this.panel1 = new Panel();
            this.rbLowercase = new RadioButton();
            this.rbMajuscule = new RadioButton();
            this.btnSetCurrentIM = new Button();
            this.rbNO = new RadioButton();
            this.rbSoftKeyboard = new RadioButton();
            this.rbWrite = new RadioButton();
            this.rbSpell = new RadioButton();
            this.tabPage3 = new TabPage();
            this.txtAllSerialNumber = new TextBox();
            this.btnAllSerialNumber = new Button();
            this.btnExit2 = new Button();
            this.lblCurrentScreenSize = new Label();
            this.btnCurrentScreenSize = new Button();
            this.btnChangeToAcross = new Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            base.SuspendLayout();
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new Point(0, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(0xee, 0x108);
            this.tabControl1.TabIndex = 0;
            this.tabPage1.Controls.Add(this.ddlControlPanelProperties);
            this.tabPage1.Controls.Add(this.btnShowControlPanel);
            this.tabPage1.Controls.Add(this.lblSimCardImsi);
            this.tabPage1.Controls.Add(this.btnSimCardImsi);
            this.tabPage1.Controls.Add(this.lblNK);
            this.tabPage1.Controls.Add(this.btnCheckNK);
            this.tabPage1.Controls.Add(this.txtTime);
            this.tabPage1.Controls.Add(this.btnChangeSysTime);
            this.tabPage1.Controls.Add(this.btnCamera);
            this.tabPage1.Controls.Add(this.lblVersion);
            this.tabPage1.Controls.Add(this.btnVersion);
            this.tabPage1.Controls.Add(this.lblSysVersion);
            this.tabPage1.Controls.Add(this.btnSysVersion);
            this.tabPage1.Controls.Add(this.btnExit);
            this.tabPage1.Controls.Add(this.lblSerialNumber);
            this.tabPage1.Controls.Add(this.btnSerialNumber);
            this.tabPage1.Location = new Point(4, 0x19);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new Size(230, 0xeb);
            this.tabPage1.Text = "系统设置1";
            this.ddlControlPanelProperties.Items.Add("拨号设置");
            this.ddlControlPanelProperties.Items.Add("笔尖设置");
            this.ddlControlPanelProperties.Items.Add("声音设置");
            this.ddlControlPanelProperties.Location = new Point(0x62, 0x81);
            this.ddlControlPanelProperties.Name = "ddlControlPanelProperties";
            this.ddlControlPanelProperties.Size = new Size(0x84, 0x17);
            this.ddlControlPanelProperties.TabIndex = 0x7b;
            this.btnShowControlPanel.Location = new Point(3, 0x81);
            this.btnShowControlPanel.Name = "btnShowControlPanel";
            this.btnShowControlPanel.Size = new Size(0x57, 20);
            this.btnShowControlPanel.TabIndex = 0x7a;
            this.btnShowControlPanel.Text = "设置属性";
            this.btnShowControlPanel.Click += new EventHandler(this.btnShowControlPanel_Click);
            this.lblSimCardImsi.Location = new Point(0x63, 0x6a);
            this.lblSimCardImsi.Name = "lblSimCardImsi";
            this.lblSimCardImsi.Size = new Size(0x7a, 20);
            this.btnSimCardImsi.Location = new Point(3, 0x6a);
            this.btnSimCardImsi.Name = "btnSimCardImsi";
            this.btnSimCardImsi.Size = new Size(0x57, 20);
            this.btnSimCardImsi.TabIndex = 0x75;
            this.btnSimCardImsi.Text = "SIM卡号 ";
            this.btnSimCardImsi.Click += new EventHandler(this.btnSimCardImsi_Click);
            this.lblNK.Location = new Point(0x60, 80);
            this.lblNK.Name = "lblNK";
            this.lblNK.Size = new Size(0x7d, 20);
            this.btnCheckNK.Location = new Point(3, 80);
            this.btnCheckNK.Name = "btnCheckNK";
            this.btnCheckNK.Size = new Size(0x57, 20);
            this.btnCheckNK.TabIndex = 0x70;
            this.btnCheckNK.Text = "内核检测";
            this.btnCheckNK.Click += new EventHandler(this.btnCheckNK_Click);
            this.txtTime.Location = new Point(0x62, 0x99);
            this.txtTime.Name = "txtTime";
            this.txtTime.Size = new Size(0x88, 0x17);
            this.txtTime.TabIndex = 0x6f;
            this.btnChangeSysTime.Location = new Point(0, 0x9c);
            this.btnChangeSysTime.Name = "btnChangeSysTime";
            this.btnChangeSysTime.Size = new Size(0x62, 20);
            this.btnChangeSysTime.TabIndex = 110;
            this.btnChangeSysTime.Text = "修改系统时间";
            this.btnChangeSysTime.Click += new EventHandler(this.btnChangeSysTime_Click);
            this.btnCamera.Location = new Point(6, 0xce);
            this.btnCamera.Name = "btnCamera";
            this.btnCamera.Size = new Size(0x54, 0x1a);
            this.btnCamera.TabIndex = 0x6d;
            this.btnCamera.Text = "打开摄像头";
            this.btnCamera.Visible = false;
            this.btnCamera.Click += new EventHandler(this.btnCamera_Click);
            this.lblVersion.Location = new Point(0x60, 0x38);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(0x7d, 20);
            this.btnVersion.Location = new Point(3, 0x37);
            this.btnVersion.Name = "btnVersion";
            this.btnVersion.Size = new Size(0x57, 20);
            this.btnVersion.TabIndex = 0x6c;
            this.btnVersion.Text = "内核版本号";
            this.btnVersion.Click += new EventHandler(this.btnVersion_Click);
            this.lblSysVersion.Location = new Point(0x60, 0x1f);
            this.lblSysVersion.Name = "lblSysVersion";
            this.lblSysVersion.Size = new Size(0x7d, 20);
            this.btnSysVersion.Location = new Point(3, 0x20);
            this.btnSysVersion.Name = "btnSysVersion";
            this.btnSysVersion.Size = new Size(0x57, 20);
            this.btnSysVersion.TabIndex = 0x6a;
            this.btnSysVersion.Text = "行业版本号";
            this.btnSysVersion.Click += new EventHandler(this.btnSysVersion_Click);
            this.btnExit.Location = new Point(0x93, 0xce);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(0x48, 0x1a);
            this.btnExit.TabIndex = 0x69;
            this.btnExit.Text = "返回菜单";
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            this.lblSerialNumber.Location = new Point(0x60, 10);
            this.lblSerialNumber.Name = "lblSerialNumber";
            this.lblSerialNumber.Size = new Size(0x7d, 20);
            this.btnSerialNumber.Location = new Point(3, 10);
            this.btnSerialNumber.Name = "btnSerialNumber";
            this.btnSerialNumber.Size = new Size(0x57, 20);
            this.btnSerialNumber.TabIndex = 0x68;
            this.btnSerialNumber.Text = "唯一序列号";
            this.btnSerialNumber.Click += new EventHandler(this.btnSerialNumber_Click);
            this.tabPage2.Controls.Add(this.btnExit1);
            this.tabPage2.Controls.Add(this.lblCurrentIM);
            this.tabPage2.Controls.Add(this.btnCurrentIM);
            this.tabPage2.Controls.Add(this.panel2);
            this.tabPage2.Controls.Add(this.panel1);
            this.tabPage2.Location = new Point(4, 0x19);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new Size(230, 0xeb);
            this.tabPage2.Text = "系统设置2";
            this.btnExit1.Location = new Point(0x95, 0xce);
            this.btnExit1.Name = "btnExit1";
            this.btnExit1.Size = new Size(0x4e, 0x1a);
            this.btnExit1.TabIndex = 0x79;
            this.btnExit1.Text = "返回菜单";
            this.btnExit1.Click += new EventHandler(this.btnExit1_Click);
            this.lblCurrentIM.Location = new Point(0x5c, 0x56);
            this.lblCurrentIM.Name = "lblCurrentIM";
            this.lblCurrentIM.Size = new Size(120, 20);
            this.btnCurrentIM.Location = new Point(3, 0x55);
            this.btnCurrentIM.Name = "btnCurrentIM";
            this.btnCurrentIM.Size = new Size(0x57, 20);
            this.btnCurrentIM.TabIndex = 0x75;
            this.btnCurrentIM.Text = "当前输入法";
            this.btnCurrentIM.Click += new EventHandler(this.btnCurrentIM_Click);
            this.panel2.Controls.Add(this.rdbHidden);
            this.panel2.Controls.Add(this.rdbShow);
            this.panel2.Controls.Add(this.btnTastBarVisible);
            this.panel2.Location = new Point(1, 0x38);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0xe1, 0x19);
            this.rdbHidden.Location = new Point(0x91, 3);
            this.rdbHidden.Name = "rdbHidden";
            this.rdbHidden.Size = new Size(0x39, 20);
            this.rdbHidden.TabIndex = 0x5c;
            this.rdbHidden.TabStop = false;
            this.rdbHidden.Text = "掩藏";
            this.rdbShow.Checked = true;
            this.rdbShow.Location = new Point(0x58, 3);
            this.rdbShow.Name = "rdbShow";
            this.rdbShow.Size = new Size(0x39, 20);
            this.rdbShow.TabIndex = 0x4e;
            this.rdbShow.Text = "显示";
            this.btnTastBarVisible.Location = new Point(1, 3);
            this.btnTastBarVisible.Name = "btnTastBarVisible";
            this.btnTastBarVisible.Size = new Size(0x57, 20);
            this.btnTastBarVisible.TabIndex = 0x5b;
            this.btnTastBarVisible.Text = "任务栏设置";
            this.btnTastBarVisible.Click += new EventHandler(this.btnTastBarVisible_Click);
            this.panel1.Controls.Add(this.rbLowercase);
            this.panel1.Controls.Add(this.rbMajuscule);
            this.panel1.Controls.Add(this.btnSetCurrentIM);
            this.panel1.Controls.Add(this.rbNO);
            this.panel1.Controls.Add(this.rbSoftKeyboard);
            this.panel1.Controls.Add(this.rbWrite);
            this.panel1.Controls.Add(this.rbSpell);
            this.panel1.Location = new Point(0, 0x6d);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0xe1, 0x4e);
            this.rbLowercase.Location = new Point(0x55, 0x1d);
            this.rbLowercase.Name = "rbLowercase";
            this.rbLowercase.Size = new Size(0x36, 20);
            this.rbLowercase.TabIndex = 0x4c;
            this.rbLowercase.TabStop = false;
            this.rbLowercase.Text = "小写";
            this.rbMajuscule.Location = new Point(0x55, 0x37);
            this.rbMajuscule.Name = "rbMajuscule";
            this.rbMajuscule.Size = new Size(0x36, 20);
            this.rbMajuscule.TabIndex = 0x4d;
            this.rbMajuscule.TabStop = false;
            this.rbMajuscule.Text = "大写";
            this.btnSetCurrentIM.Location = new Point(1, 0x18);
            this.btnSetCurrentIM.Name = "btnSetCurrentIM";
            this.btnSetCurrentIM.Size = new Size(0x54, 20);
            this.btnSetCurrentIM.TabIndex = 0x43;
            this.btnSetCurrentIM.Text = "设置输入法";
            this.btnSetCurrentIM.Click += new EventHandler(this.btnSetCurrentIM_Click);
            this.rbNO.Checked = true;
            this.rbNO.Location = new Point(0x55, 3);
            this.rbNO.Name = "rbNO";
            this.rbNO.Size = new Size(0x39, 20);
            this.rbNO.TabIndex = 0x48;
            this.rbNO.Text = "数字";
            this.rbSoftKeyboard.Location = new Point(0x8e, 3);
            this.rbSoftKeyboard.Name = "rbSoftKeyboard";
            this.rbSoftKeyboard.Size = new Size(0x4c, 20);
            this.rbSoftKeyboard.TabIndex = 0x4b;
            this.rbSoftKeyboard.TabStop = false;
            this.rbSoftKeyboard.Text = "软键盘";
            this.rbWrite.Location = new Point(0x8e, 0x1d);
            this.rbWrite.Name = "rbWrite";
            this.rbWrite.Size = new Size(0x54, 20);
            this.rbWrite.TabIndex = 0x49;
            this.rbWrite.TabStop = false;
            this.rbWrite.Text = "手写拼音";
            this.rbSpell.Location = new Point(0x8e, 0x37);
            this.rbSpell.Name = "rbSpell";
            this.rbSpell.Size = new Size(0x54, 20);
            this.rbSpell.TabIndex = 0x4a;
            this.rbSpell.TabStop = false;
            this.rbSpell.Text = "中文拼音";
            this.tabPage3.Controls.Add(this.txtAllSerialNumber);
            this.tabPage3.Controls.Add(this.btnAllSerialNumber);
            this.tabPage3.Controls.Add(this.btnExit2);
            this.tabPage3.Controls.Add(this.lblCurrentScreenSize);
            this.tabPage3.Controls.Add(this.btnCurrentScreenSize);
            this.tabPage3.Controls.Add(this.btnChangeToAcross);
            this.tabPage3.Location = new Point(4, 0x19);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new Size(230, 0xeb);
            this.tabPage3.Text = "系统设置3";
            this.txtAllSerialNumber.Location = new Point(4, 0xa8);
            this.txtAllSerialNumber.Name = "txtAllSerialNumber";
            this.txtAllSerialNumber.Size = new Size(0xdd, 0x17);
            this.txtAllSerialNumber.TabIndex = 0x2c;
            this.btnAllSerialNumber.Location = new Point(3, 0x8a);
            this.btnAllSerialNumber.Name = "btnAllSerialNumber";
            this.btnAllSerialNumber.Size = new Size(90, 0x19);
            this.btnAllSerialNumber.TabIndex = 0x2b;
            this.btnAllSerialNumber.Text = "\u007F完全序列号";
            this.btnAllSerialNumber.Click += new EventHandler(this.btnAllSerialNumber_Click);
            this.btnExit2.Location = new Point(0x8f, 0xcf);
            this.btnExit2.Name = "btnExit2";
            this.btnExit2.Size = new Size(0x54, 0x19);
            this.btnExit2.TabIndex = 3;
            this.btnExit2.Text = "返回菜单";
            this.btnExit2.Click += new EventHandler(this.btnExit2_Click);
            this.lblCurrentScreenSize.Location = new Point(0x63, 0x4c);
            this.lblCurrentScreenSize.Name = "lblCurrentScreenSize";
            this.lblCurrentScreenSize.Size = new Size(0x7e, 20);
            this.btnCurrentScreenSize.Location = new Point(3, 0x4c);
            this.btnCurrentScreenSize.Name = "btnCurrentScreenSize";
            this.btnCurrentScreenSize.Size = new Size(90, 0x19);
            this.btnCurrentScreenSize.TabIndex = 2;
            this.btnCurrentScreenSize.Text = "屏幕大小";
            this.btnCurrentScreenSize.Click += new EventHandler(this.btnCurrentScreenSize_Click);
            this.btnChangeToAcross.Location = new Point(3, 0x6b);
            this.btnChangeToAcross.Name = "btnChangeToAcross";
            this.btnChangeToAcross.Size = new Size(0xde, 0x19);
            this.btnChangeToAcross.TabIndex = 1;
            this.btnChangeToAcross.Text = "屏幕横竖转换";
            this.btnChangeToAcross.Click += new EventHandler(this.btnChangeToAcross_Click);
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.AutoScroll = true;
            base.ClientSize = new Size(0xee, 270);
            base.Controls.Add(this.tabControl1);
            base.KeyPreview = true;
            base.Name = "FrmSystem";
            this.Text = "系统设置";
            base.Load += new EventHandler(this.FrmSystem_Load);
            base.Closing += new CancelEventHandler(this.FrmSystem_Closing);
            base.KeyDown += new KeyEventHandler(this.FrmSystem_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
