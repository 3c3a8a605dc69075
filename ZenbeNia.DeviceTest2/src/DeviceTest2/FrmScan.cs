/*
 * Drives the device's barcode scanner from a form. The form initializes the platform and then the
 * scanner on load, and shuts them down in reverse order on close, with a 500 ms pause between the
 * two steps each time. The F20 key starts a scan. The scan decodes the result with the encoding
 * picked in cbbScanCode and appends non-blank results to a text box. It also plays the feedback
 * chosen in cbbHint through the shared Scanner._scansoundtype, keeps a running count and shows the
 * code type. Backspace clears the list and Escape closes the form. The trigger combo maps its
 * three choices onto Scanner.SetTrigger codes.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using ZenbeNia.Device.Core;
using ZenbeNia.Device.Scan;

namespace ZenbeNia.DeviceTest2
{
    /// <summary>
    /// 扫描管理
    /// </summary>
    public class FrmScan : Form
    {
        /// <summary>
        /// Never assigned in InitializeComponent, so Dispose does not dispose it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // 已扫描
        private int scanCount = 0;


        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmScan()
        {
            //初始化窗口资源
            InitializeComponent();
        }

        #region 窗体事件处理

        /// <summary>
        /// 窗口加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmScan_Load(object sender, EventArgs e)
        {
            //初始化系统
            Sys.Initilize();
            // Sys is initialized before Scanner, with a 500 ms pause between them. FrmScan_Closing
            // reverses the order with the same pause.
            System.Threading.Thread.Sleep(500);
            //初始化扫描
            Scanner.Initilize();

            // Routes keys to FrmScan_KeyDown before the focused control sees them, so F20 starts a
            // scan even while the text box has focus.
            base.KeyPreview = true;
            //hint
            cbbHint.SelectedIndex = 0;
            // Called directly so Scanner._scansoundtype is set from the first item, 声音, which maps
            // to Sound, before the first scan.
            cbbHint_SelectedIndexChanged(null, null);


            //码制
            cbbScanCode.SelectedIndex = 0;

            // cbbScanType gets no selection here, so no trigger mode is sent to the scanner until
            // the user picks one.
            scanCount = 0;
            lblCount.Text = "已扫描0条";
        }

        /// <summary>
        /// 窗口关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmScan_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //关闭扫描管理
            Scanner.Deinitilize();

            System.Threading.Thread.Sleep(500);

            //关闭系统
            Sys.Deinitilize();

        }

        /// <summary>
        /// 键按下处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmScan_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            //扫描到数据
            string strCodes = string.Empty;
            // Only the scan key (F20, key value 131) starts a scan. Backspace clears the list and
            // Escape closes the form.
            if (e.KeyValue == (int)Keys.F20)
            {
                //将扫描数据转码显示
                Encoding coder = Encoding.ASCII;
                // Index 0 ("NULL") decodes as ASCII, like the "ASCII" choice.
                if (cbbScanCode.SelectedIndex != 0)
                {
                    // These tests compare the item text, so they depend on the strings added to
                    // cbbScanCode in InitializeComponent.
                    if ("ASCII" == cbbScanCode.SelectedItem.ToString())
                    {
                        // ASCII decoding turns any byte above 127 into '?'.
                        coder = Encoding.ASCII;
                    }
                    if ("UTF-7" == cbbScanCode.SelectedItem.ToString())
                    {
                        coder = Encoding.UTF7;
                    }

                    if ("UTF-8" == cbbScanCode.SelectedItem.ToString())
                    {
                        coder = Encoding.UTF8;
                    }

                    if ("GB2312" == cbbScanCode.SelectedItem.ToString())
                    {
                        // The code page is looked up by name at scan time, so this is the only
                        // choice that needs a lookup on each scan.
                        coder = Encoding.GetEncoding("GB2312");
                    }
                }
                //开始扫描
                strCodes = Scanner.StartScanDim2(ScanType.None, coder);
                // A blank result adds nothing and does not change the count, but the code type
                // below is still refreshed.
                if (strCodes.Trim().Length > 0)
                {
                    // The list is cleared when the count is above 100. For example, after 101
                    // scans the count is 101, and the 102nd scan clears the list first and is then
                    // stored as entry 1, so the box holds at most 101 entries.
                    if (scanCount > 100)
                        btnClean_Click(null, null);
                    // Entries are separated by CRLF, the line break a multiline TextBox shows.
                    txtBarcode.Text += strCodes + "\r\n";
                    //扫描成功
                    Scanner.ScanSuccessSound(Scanner._scansoundtype);
                    // The count is kept in step with the number of lines appended since the last
                    // clear.
                    scanCount += 1;
                    lblCount.Text = "已扫描" + scanCount.ToString() + "条";

                    // Focus, a zero-length selection at the end and ScrollToCaret together keep
                    // the newest entry in view.
                    txtBarcode.Focus();
                    txtBarcode.Select(txtBarcode.TextLength, 0);
                    txtBarcode.ScrollToCaret();
                }
                // Runs after every F20 press, including ones that returned blank text.
                txtCodeType.Text = Scanner.GetCodeType();
            }
            else if (e.KeyValue == (int)Keys.Back)
            {
                // Shares the clear logic with the button, which resets both the text and the
                // counter.
                btnClean_Click(null, null);
            }
            else if (e.KeyValue == (int)Keys.Escape)
            {
                Close();
            }
        }


        /// <summary>
        /// 设置扫描的触发方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbbScanType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The indexes map to trigger codes this way: 0 gives 0, 1 gives 2, 2 gives 3. An
                // index of -1 (nothing chosen) matches no branch and sends nothing.
                if (cbbScanType.SelectedIndex == 0)
                {
                    //单扫
                    Scanner.SetTrigger(0);
                }
                else if (cbbScanType.SelectedIndex == 1)
                {
                    //连扫
                    Scanner.SetTrigger(2);
                }
                else if (cbbScanType.SelectedIndex == 2)
                {
                    //闪烁
                    Scanner.SetTrigger(3);
                }
                // Repaints the combo box at once, before the handler returns.
                cbbScanType.Update();
            }
            catch (Exception ex)
            {
                // A failed SetTrigger is reported and the selection stays as the user chose it.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 退出管理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 清除扫描数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClean_Click(object sender, EventArgs e)
        {
            // Clearing resets the count and label too, so the 100-entry limit counts again from
            // zero.
            txtBarcode.Text = "";
            scanCount = 0;
            lblCount.Text = "已扫描0条";
        }

        /// <summary>
        /// 扫描提示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbbHint_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items are matched by text. A text that matches none leaves the previous feedback
            // type in place.
            if (cbbHint.SelectedItem.ToString() == "声音")
                Scanner._scansoundtype = ScanSoundType.Sound;
            else if (cbbHint.SelectedItem.ToString() == "声音加震动")
            {
                Scanner._scansoundtype = ScanSoundType.SoundAndMotor;
            }
            else if (cbbHint.SelectedItem.ToString() == "震动")
            {
                Scanner._scansoundtype = ScanSoundType.Motor;
            }
            else if (cbbHint.SelectedItem.ToString() == "无提示")
            {
                Scanner._scansoundtype = ScanSoundType.Closed;
            }
        }
        #endregion


        #region 全局库函数

        /// <summary>
        /// 设置扫描器的状态
        /// </summary>
        /// <param name="dwcode"></param>
        /// <param name="state"></param>
        /// <param name="dwExten"></param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("spHardWareInterface.dll")]
        internal static extern Int32 SpGetScanSet(Int32 dwcode, ref byte state, Int32 dwExten);

        #endregion

        #region 窗体设计

        private System.Windows.Forms.ComboBox cbbScanType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbbHint;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnClean;
        /// <summary>
        /// Multiline with both scroll bars. It holds one scan result per line.
        /// </summary>
        private System.Windows.Forms.TextBox txtBarcode;
        private System.Windows.Forms.ComboBox cbbScanCode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblCount;
        /// <summary>
        /// Disabled, so it only shows Scanner.GetCodeType() results and cannot be edited.
        /// </summary>
        private System.Windows.Forms.TextBox txtCodeType;
        private System.Windows.Forms.Label label4;

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化窗口控件
        /// </summary>
        private void InitializeComponent()
        {
            this.cbbScanType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbbHint = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnClean = new System.Windows.Forms.Button();
            this.txtBarcode = new System.Windows.Forms.TextBox();
            this.cbbScanCode = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblCount = new System.Windows.Forms.Label();
            this.txtCodeType = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbbScanType
            // 
            this.cbbScanType.Items.Add("单扫");
            this.cbbScanType.Items.Add("连扫");
            this.cbbScanType.Items.Add("闪烁");
            this.cbbScanType.Location = new System.Drawing.Point(127, 23);
            this.cbbScanType.Name = "cbbScanType";
            this.cbbScanType.Size = new System.Drawing.Size(59, 23);
            this.cbbScanType.TabIndex = 15;
            this.cbbScanType.SelectedIndexChanged += new System.EventHandler(this.cbbScanType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(118, 20);
            this.label2.Text = "一维头扫描方式";
            // 
            // cbbHint
            // 
            this.cbbHint.Items.Add("声音");
            this.cbbHint.Items.Add("震动");
            this.cbbHint.Items.Add("声音加震动");
            this.cbbHint.Items.Add("无提示");
            this.cbbHint.Location = new System.Drawing.Point(39, 2);
            this.cbbHint.Name = "cbbHint";
            this.cbbHint.Size = new System.Drawing.Size(70, 23);
            this.cbbHint.TabIndex = 14;
            this.cbbHint.SelectedIndexChanged += new System.EventHandler(this.cbbHint_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 20);
            this.label1.Text = "提示";
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(163, 234);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(72, 29);
            this.btnExit.TabIndex = 13;
            this.btnExit.Text = "返回菜单";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnClean
            // 
            this.btnClean.Location = new System.Drawing.Point(3, 234);
            this.btnClean.Name = "btnClean";
            this.btnClean.Size = new System.Drawing.Size(71, 30);
            this.btnClean.TabIndex = 12;
            this.btnClean.Text = "清空数据";
            this.btnClean.Click += new System.EventHandler(this.btnClean_Click);
            // 
            // txtBarcode
            // 
            this.txtBarcode.Location = new System.Drawing.Point(3, 124);
            this.txtBarcode.Multiline = true;
            this.txtBarcode.Name = "txtBarcode";
            this.txtBarcode.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtBarcode.Size = new System.Drawing.Size(232, 104);
            this.txtBarcode.TabIndex = 11;
            // 
            // cbbScanCode
            // 
            this.cbbScanCode.Items.Add("NULL");
            this.cbbScanCode.Items.Add("UTF-7");
            this.cbbScanCode.Items.Add("UTF-8");
            this.cbbScanCode.Items.Add("ASCII");
            this.cbbScanCode.Items.Add("GB2312");
            this.cbbScanCode.Location = new System.Drawing.Point(115, 49);
            this.cbbScanCode.Name = "cbbScanCode";
            this.cbbScanCode.Size = new System.Drawing.Size(123, 23);
            this.cbbScanCode.TabIndex = 19;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 20);
            this.label3.Text = "二维汉字编码";
            // 
            // lblCount
            // 
            this.lblCount.Location = new System.Drawing.Point(80, 240);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(77, 18);
            // 
            // txtCodeType
            // 
            this.txtCodeType.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.txtCodeType.Enabled = false;
            this.txtCodeType.Location = new System.Drawing.Point(80, 78);
            this.txtCodeType.Multiline = true;
            this.txtCodeType.Name = "txtCodeType";
            this.txtCodeType.Size = new System.Drawing.Size(155, 40);
            this.txtCodeType.TabIndex = 39;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 20);
            this.label4.Text = "条码码制:";
            // 
            // FrmScan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 270);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtCodeType);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.cbbScanCode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbbScanType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbbHint);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnClean);
            this.Controls.Add(this.txtBarcode);
            this.KeyPreview = true;
            this.Name = "FrmScan";
            this.Text = "扫描";
            this.Load += new System.EventHandler(this.FrmScan_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmScan_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmScan_KeyDown);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
