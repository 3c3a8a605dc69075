/*
 * Test screen for the wireless module. It initialises the device layer when the form loads and
 * releases it when the form closes. In between, each button queries one reading from WifiUtility,
 * NetworkUtility or PosModule and writes it to a label or a message box. Nothing is polled, so a
 * label keeps its last text until its button is pressed again. Both signal buttons share
 * GetRealSemph, which turns the raw integer reading into a text band. The load button decides
 * which way to switch from the state read at click time, not from its caption.
 */
using System;
using System.Windows.Forms;
using ZenbeNia.Device;
using ZenbeNia.Device.Core;
using ZenbeNia.Device.Net;

namespace ZenbeNia.DeviceTest2
{
    /// <summary>
    /// Test screen for the wireless module. It holds the device layer open from Load to Closing and
    /// shows each reading only when its button is pressed.
    /// </summary>
    public class FrmWIFI : Form
    {

        /// <summary>
        /// Each lbl field shows the result of its matching btn field. Labels start empty, and only
        /// click handlers write them, except lblWifiAutoLoader, which FrmWifi_Load also sets.
        /// </summary>
        private Label lblFirstWirelessRssi;
        private Button btnClearFirstlist;
        private Label lblFirstWirelessCard;
        private Label lblWifiAutoLoader;
        private Button btnWifiAutoLoader;
        private Label lblIsConnected;
        private Label lblCurrentSemaphore;
        private Label lblCanPing;
        private Button btnCurrentSemaphore;
        private Button btnGetFirstWirelessRssi;
        private Button btnFirstWirelessCard;
        private Button btnCanPing;
        private Button btnIsConnected;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose also disposes every control added to Controls.
            base.Dispose(disposing);
        }

        ///----------------------------------------------
        /// <summary>
        /// 页面布局
        /// </summary>
        private void InitializeComponent()
        {
            lblFirstWirelessRssi = new System.Windows.Forms.Label();
            btnClearFirstlist = new System.Windows.Forms.Button();
            lblFirstWirelessCard = new System.Windows.Forms.Label();
            lblWifiAutoLoader = new System.Windows.Forms.Label();
            btnWifiAutoLoader = new System.Windows.Forms.Button();
            lblIsConnected = new System.Windows.Forms.Label();
            lblCurrentSemaphore = new System.Windows.Forms.Label();
            lblCanPing = new System.Windows.Forms.Label();
            btnCurrentSemaphore = new System.Windows.Forms.Button();
            btnGetFirstWirelessRssi = new System.Windows.Forms.Button();
            btnFirstWirelessCard = new System.Windows.Forms.Button();
            btnCanPing = new System.Windows.Forms.Button();
            btnIsConnected = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFirstWirelessRssi
            // 
            lblFirstWirelessRssi.Location = new System.Drawing.Point(136, 28);
            lblFirstWirelessRssi.Name = "lblFirstWirelessRssi";
            lblFirstWirelessRssi.Size = new System.Drawing.Size(95, 20);
            // 
            // btnClearFirstlist
            // 
            btnClearFirstlist.Location = new System.Drawing.Point(3, 80);
            btnClearFirstlist.Name = "btnClearFirstlist";
            btnClearFirstlist.Size = new System.Drawing.Size(83, 20);
            btnClearFirstlist.TabIndex = 41;
            btnClearFirstlist.Text = "清除首选";
            btnClearFirstlist.Click += new System.EventHandler(this.btnClearFirstlist_Click);
            // 
            // lblFirstWirelessCard
            // 
            lblFirstWirelessCard.Location = new System.Drawing.Point(140, 54);
            lblFirstWirelessCard.Name = "lblFirstWirelessCard";
            lblFirstWirelessCard.Size = new System.Drawing.Size(95, 20);
            // 
            // lblWifiAutoLoader
            // 
            lblWifiAutoLoader.Location = new System.Drawing.Point(92, 3);
            lblWifiAutoLoader.Name = "lblWifiAutoLoader";
            lblWifiAutoLoader.Size = new System.Drawing.Size(143, 20);
            // 
            // btnWifiAutoLoader
            // 
            btnWifiAutoLoader.Location = new System.Drawing.Point(3, 3);
            btnWifiAutoLoader.Name = "btnWifiAutoLoader";
            btnWifiAutoLoader.Size = new System.Drawing.Size(83, 20);
            btnWifiAutoLoader.TabIndex = 39;
            btnWifiAutoLoader.Text = "加载WIFI";
            btnWifiAutoLoader.Click += new System.EventHandler(this.btnWifiAutoLoader_Click);
            // 
            // lblIsConnected
            // 
            lblIsConnected.Location = new System.Drawing.Point(92, 132);
            lblIsConnected.Name = "lblIsConnected";
            lblIsConnected.Size = new System.Drawing.Size(139, 20);
            // 
            // lblCurrentSemaphore
            // 
            lblCurrentSemaphore.Location = new System.Drawing.Point(92, 106);
            lblCurrentSemaphore.Name = "lblCurrentSemaphore";
            lblCurrentSemaphore.Size = new System.Drawing.Size(139, 20);
            // 
            // lblCanPing
            // 
            lblCanPing.Location = new System.Drawing.Point(92, 80);
            lblCanPing.Name = "lblCanPing";
            lblCanPing.Size = new System.Drawing.Size(139, 20);
            // 
            // btnCurrentSemaphore
            // 
            btnCurrentSemaphore.Location = new System.Drawing.Point(3, 41);
            btnCurrentSemaphore.Name = "btnCurrentSemaphore";
            btnCurrentSemaphore.Size = new System.Drawing.Size(83, 20);
            btnCurrentSemaphore.TabIndex = 51;
            btnCurrentSemaphore.Text = "当前信号";
            btnCurrentSemaphore.Click += new System.EventHandler(this.btnCurrentSemaphore_Click);
            // 
            // btnGetFirstWirelessRssi
            // 
            btnGetFirstWirelessRssi.Location = new System.Drawing.Point(3, 158);
            btnGetFirstWirelessRssi.Name = "btnGetFirstWirelessRssi";
            btnGetFirstWirelessRssi.Size = new System.Drawing.Size(83, 20);
            btnGetFirstWirelessRssi.TabIndex = 52;
            btnGetFirstWirelessRssi.Text = "首选信号";
            btnGetFirstWirelessRssi.Click += new System.EventHandler(this.btnGetFirstWirelessRssi_Click);
            // 
            // btnFirstWirelessCard
            // 
            btnFirstWirelessCard.Location = new System.Drawing.Point(3, 184);
            btnFirstWirelessCard.Name = "btnFirstWirelessCard";
            btnFirstWirelessCard.Size = new System.Drawing.Size(83, 20);
            btnFirstWirelessCard.TabIndex = 53;
            btnFirstWirelessCard.Text = "首选网卡";
            btnFirstWirelessCard.Click += new System.EventHandler(this.btnFirstWirelessCard_Click);
            // 
            // btnCanPing
            // 
            btnCanPing.Location = new System.Drawing.Point(3, 210);
            btnCanPing.Name = "btnCanPing";
            btnCanPing.Size = new System.Drawing.Size(83, 20);
            btnCanPing.TabIndex = 54;
            btnCanPing.Text = "能否PING通";
            btnCanPing.Click += new System.EventHandler(this.btnCanPing_Click);
            // 
            // btnIsConnected
            // 
            btnIsConnected.Location = new System.Drawing.Point(3, 236);
            btnIsConnected.Name = "btnIsConnected";
            btnIsConnected.Size = new System.Drawing.Size(83, 20);
            btnIsConnected.TabIndex = 55;
            btnIsConnected.Text = "是否已连接";
            btnIsConnected.Click += new System.EventHandler(this.btnIsConnected_Click);
            // 
            // FrmWIFI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 270);
            this.Controls.Add(lblIsConnected);
            this.Controls.Add(lblCurrentSemaphore);
            this.Controls.Add(lblCanPing);
            this.Controls.Add(btnCurrentSemaphore);
            this.Controls.Add(btnGetFirstWirelessRssi);
            this.Controls.Add(btnFirstWirelessCard);
            this.Controls.Add(btnCanPing);
            this.Controls.Add(btnIsConnected);
            this.Controls.Add(lblFirstWirelessRssi);
            this.Controls.Add(btnClearFirstlist);
            this.Controls.Add(lblFirstWirelessCard);
            this.Controls.Add(lblWifiAutoLoader);
            this.Controls.Add(btnWifiAutoLoader);
            this.KeyPreview = true;
            this.Name = "FrmWIFI";
            this.Text = "WIFI设置";
            this.Load += new System.EventHandler(this.FrmWifi_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmWifi_Closing);
            this.KeyDown += new KeyEventHandler(FrmWIFI_KeyDown);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        public FrmWIFI()
        {
            // InitializeComponent subscribes Load and Closing, so the device layer is only touched
            // once the form is first shown.
            InitializeComponent();
        }

        /// <summary>
        /// 页面打开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmWifi_Load(object sender, EventArgs e)
        {
            // Must run before any WifiUtility or PosModule call on this screen. FrmWifi_Closing
            // undoes it, so each open of this form is paired with one close.
            Sys.Initilize();

            // The caption reflects the state at open. A value of 1 means the module is loaded, so
            // the button offers to switch it off.
            if (WifiUtility.SpWifiLoad == (int)ELoadFlag.Loaded)
            {
                // The button caption names the action the next press will take, and the label
                // names the current state.
                btnWifiAutoLoader.Text = "关闭WIFI";
                lblWifiAutoLoader.Text = "WIFI已经加载";
            }
            else
            {
                btnWifiAutoLoader.Text = "打开WIFI";
                lblWifiAutoLoader.Text = "WIFI未加载";
            }
        }

        /// <summary>
        /// 页面关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmWifi_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // e.Cancel is left unchanged, so the close goes ahead straight after the device layer
            // is released.
            Sys.Deinitilize();
        }

        /// <summary>
        /// 加载WIFI模块
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWifiAutoLoader_Click(object sender, EventArgs e)
        {

          // SpWifiAutoLoader toggles the module. The state must be read before the call to know
          // which way it goes and which captions to set.
          if (PosModule.spIsWIFILoaded() == (int)ELoadFlag.Loaded)
            {
                lblWifiAutoLoader.Text = "WIFI关闭中...";
                // The next call blocks the UI thread. Repainting now lets the "in progress" text
                // appear before it returns.
                lblWifiAutoLoader.Update();
                PosModule.SpWifiAutoLoader();
                lblWifiAutoLoader.Text = "WIFI关闭成功";
                btnWifiAutoLoader.Text = "打开WIFI";
            }
            else
            {  
                lblWifiAutoLoader.Text = "WIFI加载中...";
                // Update repaints only this label at once. Other controls keep their old text
                // until the handler returns.
                lblWifiAutoLoader.Update();
                PosModule.SpWifiAutoLoader();
                lblWifiAutoLoader.Text = "WIFI加载成功";
                btnWifiAutoLoader.Text = "关闭WIFI";
            }

        }

        /// <summary>
        /// 获取首选WIFI连接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGetFirstWirelessRssi_Click(object sender, EventArgs e)
        {
            // WifisemaphoreChanged is called with an empty argument before the reading. The same
            // banding as the current-signal button then applies, but the result goes to
            // lblFirstWirelessRssi instead of lblCurrentSemaphore.
            WifiUtility.WifisemaphoreChanged("");
            lblFirstWirelessRssi.Text = GetRealSemph();
        }

        /// <summary>
        /// 清除首选WIFI连接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearFirstlist_Click(object sender, EventArgs e)
        {
            // The bool result picks the message. The box is modal, so the screen waits until it is
            // dismissed.
            if (WifiUtility.ClearFirstAPInfo())
                MessageBox.Show("清除成功！");
            else
                MessageBox.Show("清除失败！");
           
        }

        /// <summary>
        /// 启动首选WIFI网卡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFirstWirelessCard_Click(object sender, EventArgs e)
        {
            // The returned string is shown as it is, with no check for null or empty.
            lblFirstWirelessCard.Text = WifiUtility.GetFirstWirelessCard();
        }

        /// <summary>
        /// 能否PING通
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCanPing_Click(object sender, EventArgs e)
        {
            // CanPing is read at click time, and the label gets the literal text "true" or
            // "false".
            if (NetworkUtility.CanPing)
                lblCanPing.Text = "true";
            else
                lblCanPing.Text = "false";
        }
        /// <summary>
        /// 当前信号强度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCurrentSemaphore_Click(object sender, EventArgs e)
        {
            lblCurrentSemaphore.Text = GetRealSemph();
        }

        /// <summary>
        /// 是否已连接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnIsConnected_Click(object sender, EventArgs e)
        {
            // IsOnline is queried again on every press, so the label reflects the moment of the
            // last click.
            if (NetworkUtility.IsOnline())
                lblIsConnected.Text = "已连接";
            else
                lblIsConnected.Text = "未连接";
        }

        /// <summary>
        /// 信号等级
        /// </summary>
        /// <returns></returns>
        private string GetRealSemph()
        {
            // Worked example: -75 fails the first two tests, because -75 < -75 is false, and lands
            // in the "fair" band. -70 gives "good", and -60 gives "very good". A positive non-zero
            // reading also falls into the last branch, since it is >= -60.
            int rssi = WifiUtility.RealSemph;
            // 0 is taken as no reading. Other values are banded as whole numbers: -92 is no
            // signal, -80 poor, -72 fair, -65 good and -55 very good.
            if (rssi == 0)
            {
                return "未连接或未获取到信号";
            }
            else if (rssi <= -90)
            {
                return "无信号";
            }
            else if (rssi >= -89 && rssi < -75)
            {
                return "信号差";
            }
            else if (rssi >= -75 && rssi < -70)
            {
                return "信号一般";
            }
            else if (rssi >= -70 && rssi < -60)
            {
                return "信号好";
            }
            else if (rssi >= -60)
            {
                return "信号很好";
            }
            return "未获取到信号";
        }

        /// <summary>
        /// KeyPreview lets Escape reach the form whichever button has focus.
        /// </summary>
        private void FrmWIFI_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Escape closes this screen. Unlike the menu, key value 1 is not handled here.
            if (e.KeyValue == (int)System.Windows.Forms.Keys.Escape)
            {
                Close();
            }
        }
    }
}
