/*
 * A test form that dials a GPRS link through NetworkUtility, hangs it up, asks whether the device
 * is online and reads a signal value, writing each result into a set of labels. Load calls
 * Sys.Initilize and Closing calls Sys.Deinitilize, so every NetworkUtility call happens between
 * the two. Connect and Disconnect switch the four buttons off while they run and switch them back
 * on afterwards. After a dial, ConnectState sorts the signal it returned into bands. NetState
 * sorts the base-station value into the same bands.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using ZenbeNia.Device.Net;
using ZenbeNia.Device.Core;

namespace ZenbeNia.DeviceTest2
{
	/// <summary>
	/// GPRS connection test form.
	/// </summary>
	public class FrmGprs : System.Windows.Forms.Form
	{
		#region Data Members

		/// <summary>
		/// IP Address you want connect.
		/// </summary>
		private byte[] IP = Encoding.Default.GetBytes("111.13.100.91");

		private Label lblNetStatus;

		private Button BtnNetState;
		private Label lblMsg;
		private Button btnIsOnConnect;
		private Button btnDisConnect;
		private Button btnConnect;

		private Label lblReal;
		private Label lblSignal;
		private Label label7;
		private Label label2;
		private Label label4;

		static Byte[] cIMSI = new Byte[18];

		/// <summary>
		/// Set by ConnectGprsNet on each attempt and stays 0 until the first dial.
		/// </summary>
		private int gprsSignal = 0;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

		public FrmGprs()
		{
			InitializeComponent();
		}

		#region Private Method

		private void FrmGprs_Load(object sender, EventArgs e)
		{
			// Paired with Sys.Deinitilize when the form closes.
			Sys.Initilize();
		}

		private void FrmGprs_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Sys.Deinitilize();
		}

		private void BtnConnectClick(object sender, EventArgs e)
		{
			// All four buttons are switched off for the dial, which runs synchronously on the UI
			// thread, so no second click can start another dial.
			btnConnect.Enabled = false;
			btnDisConnect.Enabled = false;
			btnIsOnConnect.Enabled = false;
			BtnNetState.Enabled = false;
			lblMsg.Text = "正在连接。。。";

			GprsConnect();

			// These three are switched back on even after a failed dial or a caught exception, so
			// Disconnect and the status checks stay usable.
			btnDisConnect.Enabled = true;
			btnIsOnConnect.Enabled = true;
			BtnNetState.Enabled = true;
			lblMsg.Text = "";
		}

		public void GprsConnect()
		{
			try
			{
				int failures = 0;
				// Up to four dial attempts in all: after each of the first three failures it hangs
				// up, waits one second and redials, and the fourth failure gives up.
				while (!NetworkUtility.ConnectGprsNet(ref gprsSignal))
				{
					failures++;

					if (failures > 3)
					{
						MessageBox.Show("拨号失败，请重新拨号！！");
						// Only this branch and the weak-signal branch of ConnectState re-enable
						// Connect, so after a successful dial it stays disabled until Disconnect
						// is pressed.
						btnConnect.Enabled = true;
						return;
					}

					NetworkUtility.DisConnectNet();
					Thread.Sleep(1000);
				}

				// This line runs only after ConnectGprsNet returns true, so gprsSignal holds the
				// value from the successful attempt.
				ConnectState();
			}
			catch (Exception ex)
			{
				// If the dial throws, neither path that re-enables Connect runs, so Connect stays
				// disabled until Disconnect is pressed.
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// 设置GPRS连接信息
		/// </summary>
		public void ConnectState()
		{
			// Type 1 selects the network captions, anything else the base-station captions.
			SetLblName(1);
			// The raw value is shown first, then its band. For example, 17 fails the 99 and ≥20
			// tests and lands in ≥15, which gives 中等 and 已连接. A value of 5 falls through to the
			// last branch.
			lblSignal.Text = gprsSignal.ToString();

			// 99 must be tested first because it is above 20 and would otherwise show as a good
			// signal.
			if (gprsSignal == 99)
			{
				lblReal.Text = "搜索不到网络";
				lblNetStatus.Text = "未连接";
			}
			else if (gprsSignal >= 20)
			{
				lblReal.Text = "好";
				lblNetStatus.Text = "已连接";
			}
			else if (gprsSignal >= 15)
			{
				lblReal.Text = "中等";
				lblNetStatus.Text = "已连接";
			}
			else if (gprsSignal >= 8)
			{
				lblReal.Text = "低";
				lblNetStatus.Text = "已连接";
			}
			else
			{
				lblReal.Text = "无信号或信号很差";
				lblNetStatus.Text = "未连接";
				// A weak signal counts as not connected, so Connect is enabled again for a redial.
				btnConnect.Enabled = true;
			}
		}

		private void btnDisConnect_Click(object sender, EventArgs e)
		{
			try
			{
				// All buttons are switched off during the hang-up, as in BtnConnectClick.
				btnConnect.Enabled = false;
				btnDisConnect.Enabled = false;
				btnIsOnConnect.Enabled = false;
				BtnNetState.Enabled = false;
				lblMsg.Text = "正在断开连接。。。";

				GprsDisConnect();

				// When GprsDisConnect returns without throwing, Connect is enabled again, the
				// status reads 未连接 and both signal labels go back to their design-time "0".
				btnConnect.Enabled = true;
				btnIsOnConnect.Enabled = true;
				BtnNetState.Enabled = true;
				lblMsg.Text = "断开连接成功";
				lblNetStatus.Text = "未连接";

				lblSignal.Text = "0";
				lblReal.Text = "0";
			}
			catch (Exception ex)
			{
				// If GprsDisConnect throws, all four buttons stay disabled, because the
				// re-enabling lines above are skipped.
				MessageBox.Show(ex.Message);
			}
		}

		public void GprsDisConnect()
		{
			// The call returns only after a one-second pause that follows the hang-up. GprsConnect
			// calls DisConnectNet and Sleep itself between retries rather than calling this
			// method.
			NetworkUtility.DisConnectNet();
			Thread.Sleep(1000);
		}

		private void btnIsOnConnect_Click(object sender, EventArgs e)
		{
			lblMsg.Text = "";
			// Only lblMsg changes here. The status and signal labels keep whatever the last
			// connect or state query wrote.
			bool b = NetworkUtility.IsOnline();
			if (b)
				lblMsg.Text = "成功连接上网络";
			else
				lblMsg.Text = "未能连接上网络";
		}

		/// <summary>
		/// Reads the base station's signal and shows it with its band, so 16 shows as 16 and 中等.
		/// </summary>
		private void NetState()
		{
			SetLblName(2);
			// The value is read from the Semaphore property without dialing. It goes through the
			// same bands as ConnectState, but a weak value here leaves Connect's enabled state
			// unchanged.
			int signal = NetworkUtility.Semaphore;
			lblSignal.Text = signal.ToString();
			if (signal == 99)
			{
				lblReal.Text = "搜索不到网络";
				lblNetStatus.Text = "未连接";
			}
			else if (signal >= 20)
			{
				lblReal.Text = "好";
				lblNetStatus.Text = "已连接";
			}
			else if (signal >= 15)
			{
				lblReal.Text = "中等";
				lblNetStatus.Text = "已连接";
			}
			else if (signal >= 8)
			{
				lblReal.Text = "低";
				lblNetStatus.Text = "已连接";
			}
			else
			{
				lblReal.Text = "无信号或信号很差";
				lblNetStatus.Text = "未连接";
			}
		}

		private void BtnNetState_Click(object sender, EventArgs e)
		{
			lblMsg.Text = "";
			NetState();
		}

		private void SetLblName(int nameType)
		{
			if (nameType == 1)
			{
				label2.Text = "当前网络状态:";
				label4.Text = "实际网络信号强度:";
				label7.Text = "当前网络信号强度:";
			}
			else
			{
				label2.Text = "当前基站状态:";
				label4.Text = "实际基站信号强度:";
				label7.Text = "当前基站信号强度:";
			}
		}

		#endregion

		/// <summary>
		/// KeyPreview is set to true in InitializeComponent, so Esc reaches the form even when a
		/// button has focus.
		/// </summary>
		private void FrmGprs_KeyDown(object sender, KeyEventArgs e)
		{
			//如果按下Esc键
			if (e.KeyValue == (int)Keys.Escape)
			{
				// Closing the form raises Closing, which runs Sys.Deinitilize.
				Close();
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblNetStatus = new System.Windows.Forms.Label();
            this.BtnNetState = new System.Windows.Forms.Button();
            this.lblMsg = new System.Windows.Forms.Label();
            this.btnIsOnConnect = new System.Windows.Forms.Button();
            this.btnDisConnect = new System.Windows.Forms.Button();
            this.btnConnect = new System.Windows.Forms.Button();
            this.lblReal = new System.Windows.Forms.Label();
            this.lblSignal = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblNetStatus
            // 
            this.lblNetStatus.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblNetStatus.Location = new System.Drawing.Point(114, 29);
            this.lblNetStatus.Name = "lblNetStatus";
            this.lblNetStatus.Size = new System.Drawing.Size(101, 20);
            this.lblNetStatus.Text = "未连接";
            // 
            // BtnNetState
            // 
            this.BtnNetState.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.BtnNetState.Location = new System.Drawing.Point(15, 217);
            this.BtnNetState.Name = "BtnNetState";
            this.BtnNetState.Size = new System.Drawing.Size(211, 27);
            this.BtnNetState.TabIndex = 44;
            this.BtnNetState.Text = "基站信号值";
            this.BtnNetState.Click += new System.EventHandler(this.BtnNetState_Click);
            // 
            // lblMsg
            // 
            this.lblMsg.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblMsg.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblMsg.Location = new System.Drawing.Point(15, 95);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(168, 20);
            // 
            // btnIsOnConnect
            // 
            this.btnIsOnConnect.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btnIsOnConnect.Location = new System.Drawing.Point(15, 184);
            this.btnIsOnConnect.Name = "btnIsOnConnect";
            this.btnIsOnConnect.Size = new System.Drawing.Size(211, 27);
            this.btnIsOnConnect.TabIndex = 43;
            this.btnIsOnConnect.Text = "网络是否连接";
            this.btnIsOnConnect.Click += new System.EventHandler(this.btnIsOnConnect_Click);
            // 
            // btnDisConnect
            // 
            this.btnDisConnect.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btnDisConnect.Location = new System.Drawing.Point(15, 151);
            this.btnDisConnect.Name = "btnDisConnect";
            this.btnDisConnect.Size = new System.Drawing.Size(211, 27);
            this.btnDisConnect.TabIndex = 42;
            this.btnDisConnect.Text = "断开网络";
            this.btnDisConnect.Click += new System.EventHandler(this.btnDisConnect_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btnConnect.Location = new System.Drawing.Point(15, 118);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(211, 27);
            this.btnConnect.TabIndex = 41;
            this.btnConnect.Text = "连接网络";
            this.btnConnect.Click += new System.EventHandler(this.BtnConnectClick);
            // 
            // lblReal
            // 
            this.lblReal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblReal.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblReal.Location = new System.Drawing.Point(114, 49);
            this.lblReal.Name = "lblReal";
            this.lblReal.Size = new System.Drawing.Size(116, 20);
            this.lblReal.Text = "0";
            // 
            // lblSignal
            // 
            this.lblSignal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblSignal.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblSignal.Location = new System.Drawing.Point(114, 69);
            this.lblSignal.Name = "lblSignal";
            this.lblSignal.Size = new System.Drawing.Size(93, 20);
            this.lblSignal.Text = "0";
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label7.Location = new System.Drawing.Point(5, 69);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(115, 20);
            this.label7.Text = "当前信号强度:";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(5, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(115, 20);
            this.label2.Text = "当前网络状态:";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(5, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(115, 20);
            this.label4.Text = "实际信号强度:";
            // 
            // FrmGprs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 270);
            this.Controls.Add(this.lblNetStatus);
            this.Controls.Add(this.BtnNetState);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.btnIsOnConnect);
            this.Controls.Add(this.btnDisConnect);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.lblReal);
            this.Controls.Add(this.lblSignal);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.KeyPreview = true;
            this.Name = "FrmGprs";
            this.Text = "GPRS设置";
            this.Load += new System.EventHandler(this.FrmGprs_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmGprs_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmGprs_KeyDown);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
