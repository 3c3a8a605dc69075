/*
 * Shows the handheld's battery level and power source and animates a charging icon while on AC
 * power. When the form loads it initializes the platform and subscribes to three battery events
 * from a single static BatteryUtility instance. It then draws the current state. Battery changes
 * are posted to the UI thread and go through ChangeBatinfo, which either hands the image to the
 * timer (on AC) or shows a fixed level image (on battery). The timer cycles four images and
 * refreshes the status label. Closing unsubscribes the events, stops the timer and deinitializes
 * the platform.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenbeNia.Device.Battery;
using ZenbeNia.Device.Core;
using ZenbeNia.Device.Example.Properties;
using PowerStatus = ZenbeNia.Device.Battery.PowerStatus;

namespace ZenbeNia.Device.Example
{
    /// <summary>
    /// 电池管理
    /// </summary>
    public class FrmBattery : Form
    {
        /// <summary>
        /// InitializeComponent never assigns this container, so the guarded dispose call in Dispose
        /// is skipped.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 电池管理
        /// </summary>
        private static BatteryUtility BatUtility = BatteryUtility.CreateInstance();

        //电源充电计数,1-4
        private int _picIndex = 1;

        //充电提示，通过显示电池动画
        System.Windows.Forms.Timer timerBattery = new System.Windows.Forms.Timer();

        /// <summary>
        /// 电池信息显示委托
        /// </summary>
        /// <param name="batteriesValue"></param>
        /// <param name="status"></param>
        private delegate void BatteryMessageHandler(BatvalueEnum batteriesValue, PowerStatus status);

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmBattery()
        {
            //初始化资源
            InitializeComponent();
        }



        #region 窗口处理

        /// <summary>
        /// 窗口加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmBattery_Load(object sender, System.EventArgs e)
        {
            //初始化平台
            Sys.Initilize();

            //鼠标光标
            Cursor.Current = Cursors.WaitCursor;

            //屏蔽设计模式
            if (base.Site == null)
            {
                //设置充电图片更新时间
                timerBattery.Interval = 10000;
                //充电图片更新函数
                timerBattery.Tick += new System.EventHandler(timerBattery_Tick);

                //监控电池状态
                BatUtility.BatteryChanged += new BatteryValueHandler(Instance_BatteryChanged);
                // Each subscription made here has a matching removal in FrmPower_Closing, so the
                // static BatUtility keeps no handler for a closed form.
                BatUtility.BatteryCompleted += new BatteryValueHandler(Instance_BatteryCompleted);
                // Low battery is shown as a modal message box on the UI thread, not through
                // ChangeBatinfo.
                BatUtility.LowBattery += new BatteryValueHandler(Instance_LowBattery);

                //初始化电池状态
                ChangeBatinfo(BatUtility.BatteryValue, BatUtility.Powerstatus);

                //处于充电状态
                if (BatUtility.Powerstatus == PowerStatus.AC)
                {
                    //当非充电满电量时开启
                    if (BatUtility.BatteryValue != BatvalueEnum.xHigh)
                    {
                        // With a 10000 ms interval, the first animation frame appears about 10
                        // seconds after load, not at once.
                        timerBattery.Enabled = true;
                    }
                }
            }

            //设置鼠标光标为默认
            Cursor.Current = Cursors.Default;
        }

      

        /// <summary>
        /// 窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmBattery_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //释放系统
            Sys.Deinitilize();

        }

        /// <summary>
        /// 充电进度提示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerBattery_Tick(object sender, System.EventArgs e)
        {
            // The tick runs on the UI thread because System.Windows.Forms.Timer raises Tick
            // through the message loop. That is why it can set the controls directly.
            try
            {
                //4个格后清除加载，重新开始
                switch (_picIndex++)
                {
                    // The switch tests the value from before the increment. For example, when
                    // _picIndex is 4 it shows Batteries4 and becomes 5, and the check below resets
                    // it to 1, so frames go 1, 2, 3, 4, 1.
                    case 1:
                        picBattery.Image = Resources.Batteries1;
                        break;
                    case 2:
                        picBattery.Image = Resources.Batteries2;
                        break;
                    case 3:
                        picBattery.Image = Resources.Batteries3;
                        break;
                    case 4:
                        picBattery.Image = Resources.Batteries4;
                        break;
                }

                //加载计数
                if (_picIndex > 4)
                    _picIndex = 1;

                // Handles pending window messages so the new frame can be painted before the label
                // text changes.
                Application.DoEvents();

                //电池状态更新
                if (BatUtility.Powerstatus == PowerStatus.AC)
                    lblPowerStatus.Text = "电源充电状态";
                else if (BatUtility.Powerstatus == PowerStatus.Battery)
                    lblPowerStatus.Text = "电池供电状态";
                else
                    lblPowerStatus.Text = "未获取到状态";
            }
            catch (Exception ex)
            {
                // Any failure while drawing a frame or reading the power status is shown to the
                // user, and the timer keeps running.
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// 电池信息发生变化，直接显示电池信息
        /// </summary>
        /// <param name="batteriesValue"></param>
        /// <param name="status"></param>
        private void Instance_BatteryChanged(BatvalueEnum batteriesValue, PowerStatus status)
        {
            //判断设计模式
            if (base.Site == null)
            {
                // An exception from BeginInvoke, such as the one raised when the window handle
                // does not exist, is swallowed here, so that update is lost.
                try
                {
                    //显示状态,使用异步方式更新状态
                    BatteryMessageHandler d = new BatteryMessageHandler(ChangeBatinfo);
                    // BeginInvoke queues ChangeBatinfo on the UI thread and returns at once, so
                    // the thread raising the event does not wait for the redraw.
                    base.BeginInvoke(d, batteriesValue, status);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 电池充电完成
        /// </summary>
        /// <param name="batteriesValue"></param>
        /// <param name="status"></param>
        private void Instance_BatteryCompleted(BatvalueEnum batteriesValue, PowerStatus status)
        {
            //判断设计模式
            if (base.Site == null)
            {
                //显示状态
                BatteryMessageHandler d = delegate(BatvalueEnum bt, PowerStatus st)
                {
                    //电池充电动画
                    timerBattery.Enabled = false;
                    //将电池电量设置为满电量
                    picBattery.Image = Resources.Batteries4;

                    // The parameters bt and st are not used. The completion screen is the same for
                    // every level and status.
                    MessageBox.Show("充电完成");
                };
                // Invoke runs the delegate on the UI thread and blocks the raising thread until it
                // returns, which includes the time the message box stays open.
                base.Invoke(d, batteriesValue, status);
            }
        }

        /// <summary>
        /// 更新电池信息显示,并随着电池充电状态加载动画
        /// </summary>
        /// <param name="batteriesValue"></param>
        /// <param name="status"></param>
        private void ChangeBatinfo(BatvalueEnum batteriesValue, PowerStatus status)
        {
            //充电状态
            if (status == PowerStatus.AC)
            {
                // While charging the image is left to the timer, so it does not change until the
                // next tick. As at load, a full battery does not start the animation.
                if (!timerBattery.Enabled && BatUtility.BatteryValue != BatvalueEnum.xHigh)
                    timerBattery.Enabled = true;
            }
            else
            {
                //关闭定时器
                if (timerBattery.Enabled)
                    timerBattery.Enabled = false;

                //将显示的图片设置为对应状态的图片
                switch (batteriesValue)
                {
                    // xHigh and High share the full image. Any other level leaves the
                    // current image in place.
                    case BatvalueEnum.xHigh:
                    case BatvalueEnum.High:
                        picBattery.Image = Resources.Batteries4;
                        break;
                    // On battery power the levels map one to one onto images: Normal to three
                    // bars, Low to two, xLow to one.
                    case BatvalueEnum.Normal:
                        picBattery.Image = Resources.Batteries3;
                        break;
                    case BatvalueEnum.Low:
                        picBattery.Image = Resources.Batteries2;
                        break;
                    case BatvalueEnum.xLow:
                        picBattery.Image = Resources.Batteries1;
                        break;
                }
            }
        }


        /// <summary>
        /// 低电量自动弹窗提示
        /// </summary>
        /// <param name="batteriesValue"></param>
        /// <param name="status"></param>
        private void Instance_LowBattery(BatvalueEnum batteriesValue, PowerStatus status)
        {
            //判断设计模式
            if (base.Site == null)
            {
                //提示对话框
                BatteryMessageHandler d2 = delegate(BatvalueEnum bt, PowerStatus st)
                {
                    // Only a message is shown here. The level image itself changes when a
                    // BatteryChanged event follows.
                    MessageBox.Show("电量低");
                };
                // Invoke blocks the raising thread until the user dismisses the message box.
                base.Invoke(d2, batteriesValue, status);
            }
        }

        /// <summary>
        /// 退出事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmPower_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //停止充电动画
            timerBattery.Enabled = false;
            //释放电池监控
            BatUtility.BatteryChanged -= new BatteryValueHandler(Instance_BatteryChanged);
            // Removing with a new delegate instance works because delegates compare equal when
            // they share the same target and method.
            BatUtility.BatteryCompleted -= new BatteryValueHandler(Instance_BatteryCompleted);
            BatUtility.LowBattery -= new BatteryValueHandler(Instance_LowBattery);
        }

        /// <summary>
        /// 关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBack_Click(object sender, System.EventArgs e)
        {
            // Close raises Closing, which runs both Closing handlers added in InitializeComponent.
            Close();
        }

        /// <summary>
        /// 刷新事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            // Reuses the tick for the status label. When not charging, the level image that the
            // tick replaced with an animation frame is put back.
            Image image = picBattery.Image;
            // The tick ignores sender and e, so nulls are accepted. It also advances _picIndex,
            // which moves the next animation frame on by one.
            timerBattery_Tick(null, null);
            if (!timerBattery.Enabled)
                picBattery.Image = image;
        }

        /// <summary>
        /// 按键处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmBattery_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            //处理escape键关闭
            if (e.KeyValue == (int)Keys.Escape)
            {
                // KeyPreview is set in InitializeComponent, so the form receives Escape even when
                // a button has focus.
                Close();
            }
        }

        #endregion

        #region 窗体设计

        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Label lblPowerStatus;
        /// <summary>
        /// Its image is set from three places: ChangeBatinfo on battery power, the timer while
        /// charging, and the completion handler.
        /// </summary>
        private System.Windows.Forms.PictureBox picBattery;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnRefresh;

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposing only the container releases no events. The handlers are removed in
            // FrmPower_Closing instead.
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
            this.btnBack = new System.Windows.Forms.Button();
            this.lblPowerStatus = new System.Windows.Forms.Label();
            this.picBattery = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(154, 101);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(72, 25);
            this.btnBack.TabIndex = 9;
            this.btnBack.Text = "返回菜单";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // lblPowerStatus
            // 
            this.lblPowerStatus.Location = new System.Drawing.Point(93, 56);
            this.lblPowerStatus.Name = "lblPowerStatus";
            this.lblPowerStatus.Size = new System.Drawing.Size(100, 20);
            // 
            // picBattery
            // 
            this.picBattery.Location = new System.Drawing.Point(93, 12);
            this.picBattery.Name = "picBattery";
            this.picBattery.Size = new System.Drawing.Size(100, 34);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(15, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 20);
            this.label2.Text = "电池电量:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(15, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 20);
            this.label1.Text = "电源状态:";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(3, 101);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(72, 25);
            this.btnRefresh.TabIndex = 14;
            this.btnRefresh.Text = "刷新";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // FrmBattery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 270);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.lblPowerStatus);
            this.Controls.Add(this.picBattery);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Name = "FrmBattery";
            this.Text = "电源管理";
            this.Load += new System.EventHandler(this.FrmBattery_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmBattery_Closing);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmPower_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmBattery_KeyDown);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
