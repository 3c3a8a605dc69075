/*
 * Shows six picture boxes that each open one device test screen as a modal dialog, and closes the
 * menu on Escape or key value 1. Every click handler runs the same steps: create a new screen,
 * ShowDialog, then Dispose. So the menu keeps no reference to a screen between clicks, and no
 * state passes from one screen to another.
 */
using System;
using System.Windows.Forms;
using ZenbeNia.Device.Example;

namespace ZenbeNia.DeviceTest2
{
    /// <summary>
    /// Launcher for the device test screens. Each picture box opens one screen.
    /// </summary>
    public class FrmMenu : Form
    {
        /// <summary>
        /// InitializeComponent lays the boxes out in two columns of three. The left column at x=16
        /// holds pbSys, pbWIFI and pbScan, and the right column at x=122 holds pbPrint, pbGPRS and
        /// pbBattery. Rows start at y=6, 90 and 176, so each 80-pixel box leaves a 4-pixel gap
        /// (6+80=86, and the next row starts at 90).
        /// </summary>
        private System.Windows.Forms.PictureBox pbWIFI;
        private System.Windows.Forms.PictureBox pbPrint;
        private System.Windows.Forms.PictureBox pbBattery;
        private System.Windows.Forms.PictureBox pbGPRS;
        private System.Windows.Forms.PictureBox pbScan;
        private System.Windows.Forms.PictureBox pbSys;
        /// <summary>
        /// Shows fixed text only and has no handler.
        /// </summary>
        private System.Windows.Forms.Label label1;

        ///----------------------------------------------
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
            // base.Dispose also disposes the picture boxes and the label, because they were added
            // to Controls.
            base.Dispose(disposing);
        }

        ///----------------------------------------------
        /// <summary>
        /// 画面控件生成.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMenu));
            this.pbWIFI = new System.Windows.Forms.PictureBox();
            this.pbPrint = new System.Windows.Forms.PictureBox();
            this.pbBattery = new System.Windows.Forms.PictureBox();
            this.pbGPRS = new System.Windows.Forms.PictureBox();
            this.pbScan = new System.Windows.Forms.PictureBox();
            this.pbSys = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pbWIFI
            // 
            this.pbWIFI.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.pbWIFI.Image = ((System.Drawing.Image)(resources.GetObject("pbWIFI.Image")));
            this.pbWIFI.Location = new System.Drawing.Point(16, 90);
            this.pbWIFI.Name = "pbWIFI";
            this.pbWIFI.Size = new System.Drawing.Size(80, 80);
            this.pbWIFI.Click += new System.EventHandler(this.pbWIFI_Click);
            // 
            // pbPrint
            // 
            this.pbPrint.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.pbPrint.Image = ((System.Drawing.Image)(resources.GetObject("pbPrint.Image")));
            this.pbPrint.Location = new System.Drawing.Point(122, 6);
            this.pbPrint.Name = "pbPrint";
            this.pbPrint.Size = new System.Drawing.Size(80, 80);
            this.pbPrint.Click += new System.EventHandler(this.pbPrint_Click);
            // 
            // pbBattery
            // 
            this.pbBattery.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.pbBattery.Image = ((System.Drawing.Image)(resources.GetObject("pbBattery.Image")));
            this.pbBattery.Location = new System.Drawing.Point(122, 176);
            this.pbBattery.Name = "pbBattery";
            this.pbBattery.Size = new System.Drawing.Size(80, 80);
            this.pbBattery.Click += new System.EventHandler(this.pbBattery_Click);
            // 
            // pbGPRS
            // 
            this.pbGPRS.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.pbGPRS.Image = ((System.Drawing.Image)(resources.GetObject("pbGPRS.Image")));
            this.pbGPRS.Location = new System.Drawing.Point(122, 90);
            this.pbGPRS.Name = "pbGPRS";
            this.pbGPRS.Size = new System.Drawing.Size(80, 80);
            this.pbGPRS.Click += new System.EventHandler(this.pbGPRS_Click);
            // 
            // pbScan
            // 
            this.pbScan.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.pbScan.Image = ((System.Drawing.Image)(resources.GetObject("pbScan.Image")));
            this.pbScan.Location = new System.Drawing.Point(16, 176);
            this.pbScan.Name = "pbScan";
            this.pbScan.Size = new System.Drawing.Size(80, 80);
            this.pbScan.Click += new System.EventHandler(this.pbScan_Click);
            // 
            // pbSys
            // 
            this.pbSys.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.pbSys.Image = ((System.Drawing.Image)(resources.GetObject("pbSys.Image")));
            this.pbSys.Location = new System.Drawing.Point(16, 6);
            this.pbSys.Name = "pbSys";
            this.pbSys.Size = new System.Drawing.Size(80, 80);
            this.pbSys.Click += new System.EventHandler(this.pbSys_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(141, 252);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 11);
            this.label1.Text = "Ver20170509";
            // 
            // FrmMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ClientSize = new System.Drawing.Size(238, 270);
            this.Controls.Add(this.pbSys);
            this.Controls.Add(this.pbScan);
            this.Controls.Add(this.pbGPRS);
            this.Controls.Add(this.pbBattery);
            this.Controls.Add(this.pbPrint);
            this.Controls.Add(this.pbWIFI);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Name = "FrmMenu";
            this.Text = "菜单";
            this.KeyDown += new KeyEventHandler(FrmMenu_KeyDown);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        public FrmMenu()
        {
            // Must run before any field is used, since it creates every control and wires all
            // click and key handlers.
            InitializeComponent();
        }

        /// <summary>
        /// 系统控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbSys_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the screen closes. Only one test screen is open at a time,
            // and the menu cannot be used meanwhile. A closed modal screen is only hidden, so it
            // is disposed here.
            Form form = new FrmSystem();
            form.ShowDialog();
            form.Dispose();
        }

        /// <summary>
        /// 扫描控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbScan_Click(object sender, EventArgs e)
        {
            // A new FrmScan is built on every click, so nothing carries over from an earlier visit
            // to that screen.
            Form form = new FrmScan();
            form.ShowDialog();
            form.Dispose();
        }

        private void FrmMenu_KeyDown(object sender, KeyEventArgs e)
        {
            // Key value 1 (Keys.LButton) closes the menu as well as Escape. KeyPreview makes this
            // work whichever picture box has focus.
            if (e.KeyValue == (int)System.Windows.Forms.Keys.LButton ||e.KeyValue ==(int)System.Windows.Forms.Keys.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// WIFI控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbWIFI_Click(object sender, EventArgs e)
        {
            // FrmWIFI initialises the device layer on Load and releases it on Closing, so that
            // pair stays within this modal call.
            Form form = new FrmWIFI();
            form.ShowDialog();
            form.Dispose();
        }

        /// <summary>
        /// GPRS控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbGPRS_Click(object sender, EventArgs e)
        {
            // The Dispose runs only after ShowDialog returns, so the screen's own Closing logic
            // has already finished by then.
            Form form = new FrmGprs();
            form.ShowDialog();
            form.Dispose();
        }

        /// <summary>
        /// 打印机控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbPrint_Click(object sender, EventArgs e)
        {
            Form form = new FrmPrint();
            form.ShowDialog();
            form.Dispose();
        }

        /// <summary>
        /// 电池控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbBattery_Click(object sender, EventArgs e)
        {
            Form form = new FrmBattery();
            form.ShowDialog();
            form.Dispose();
        }
    }
}
