/*
 * A form that prints typed text on the terminal's printer. Load initialises the device system and
 * Closing releases it, so the system stays up for the form's whole life. Each Print click opens
 * the printer, sends the full text box content and closes the printer again. Escape, caught at
 * form level through KeyPreview, and the exit button both call Close, which raises Closing and so
 * the release.
 */
using System;
using System.Windows.Forms;
using ZenbeNia.Device.Core;
using ZenbeNia.Device.Print;

namespace ZenbeNia.DeviceTest2
{
    /// <summary>
    /// 打印测试: 在终端内置打印机上打印输入的文本
    /// </summary>
    public class FrmPrint : Form
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox txtPrint;
        private Button btnPrint;
        private Button btnExit;

        public FrmPrint()
        {
            InitializeComponent();
        }

        private void FrmPrint_Load(object sender, EventArgs e)
        {
            Sys.Initilize();
        }

        private void FrmPrint_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Sys.Deinitilize();
        }

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // The printer is opened and closed inside each click, so nothing stays held between
            // prints.
            Printer.Initilize();
            Printer.PrintDataString(txtPrint.Text);
            Printer.Deinitilize();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FrmPrint_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Escape)
            {
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtPrint = new System.Windows.Forms.TextBox();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtPrint
            // 
            this.txtPrint.Location = new System.Drawing.Point(3, 3);
            this.txtPrint.Multiline = true;
            this.txtPrint.Name = "txtPrint";
            this.txtPrint.Size = new System.Drawing.Size(232, 200);
            this.txtPrint.TabIndex = 1;
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(3, 234);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(72, 29);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Text = "打印";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(163, 234);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(72, 29);
            this.btnExit.TabIndex = 3;
            this.btnExit.Text = "返回菜单";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // FrmPrint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 270);
            this.Controls.Add(this.txtPrint);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnExit);
            this.KeyPreview = true;
            this.Name = "FrmPrint";
            this.Text = "打印";
            this.Load += new System.EventHandler(this.FrmPrint_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmPrint_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmPrint_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
