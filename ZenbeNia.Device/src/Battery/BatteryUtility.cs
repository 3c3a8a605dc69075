/*
 * Polls a native battery-state call on a thread-pool timer, sorts the returned reading into five
 * BatvalueEnum levels and raises change, charge-complete and low-battery events. Each timer tick
 * runs _OnBatteryChanged. So does reading BatteryValue while the cached level is xLow, or
 * Powerstatus while the cached status is None. That method stores the raw reading in bvalue and
 * the level and status in lastValue and lastPower, which the getters return. The whole poll is
 * skipped while no BatteryChanged handler is attached. StopWatch halts and releases the timer and
 * resets the cached values, and StartWatch builds a new timer.
 */
using System;

using System.Threading;

namespace ZenbeNia.Device.Battery
{
    /// <summary>
    /// 电池工具类
    /// </summary>
    public class BatteryUtility
    {

        /// <summary>
        /// 电量变化事件
        /// </summary>
        public event BatteryValueHandler BatteryChanged
        {
            // Handlers are combined into batchange. Because a null batchange skips the whole poll,
            // a BatteryChanged handler must be attached before BatteryCompleted or LowBattery can
            // ever fire.
            add
            {
                this.batchange += value;
            }
            remove
            {
                this.batchange -= value;
            }
        }

        /// <summary>
        /// 充电完成事件
        /// </summary>
        public event BatteryValueHandler BatteryCompleted
        {
            // These handlers run in place of BatteryChanged, and only when a poll finds AC power
            // at the xHigh level.
            add
            {
                this.batcompleted += value;
            }
            remove
            {
                this.batcompleted -= value;
            }
        }


        /// <summary>
        /// 没电事件
        /// </summary>
        public event BatteryValueHandler LowBattery
        {
            // On Battery power, these handlers run after BatteryChanged on each poll that finds
            // xLow, as long as warning is false.
            add
            {
                this.lowbattery += value;
            }
            remove
            {
                this.lowbattery -= value;
            }
        }




        /// <summary>
        /// Only the CreateInstance overloads use this field; the public constructors build separate
        /// instances, each with its own timer.
        /// </summary>
        private static BatteryUtility _instance = null;

        /// <summary>
        /// 当前功耗值
        /// </summary>
        public BatvalueEnum BatteryValue
        {
            get
            {
                // An xLow level forces a fresh poll on the calling thread at every read, which may
                // raise events there and move the level off xLow. Other levels return the value
                // cached by the last poll.
                if (lastValue == BatvalueEnum.xLow)
                {
                    _OnBatteryChanged(null);
                }
                return lastValue;
            }
        }

        /// <summary>
        /// This is the period in milliseconds given to the timer when it is created; ChangeTime
        /// alters the running timer but not this field.
        /// </summary>
        private readonly int _interval;
        private BatteryValueHandler batchange;
        private BatteryValueHandler batcompleted;
        private BatteryValueHandler lowbattery;

        /// <summary>
        /// This holds the raw reading from the last poll, before it is sorted into a level. It
        /// stays 0 until a poll runs with a BatteryChanged handler attached.
        /// </summary>
        private uint bvalue = 0;




        /// <summary>
        /// 当前功耗电压
        /// </summary>
        public uint BValue
        {
            get { return bvalue; }
        }
        #region 方法

        /// <summary>
        /// 创建实例
        /// </summary>
        /// <returns></returns>
        public static BatteryUtility CreateInstance()
        {
            // 60 * 1000 gives 60000 ms, so the default polls once a minute.
            return CreateInstance(60 * 1000);
        }

        /// <summary>
        /// 创建实例
        /// </summary>
        /// <param name="interval"></param>
        /// <returns></returns>
        public static BatteryUtility CreateInstance(int interval)
        {

            // Only the first call builds the instance, so later intervals are ignored. For
            // example, CreateInstance(2000) after CreateInstance() still polls every 60000 ms.
            if (_instance == null)
            {
                _instance = new BatteryUtility(interval);
            }
            return _instance;
        }

        /// <summary>
        /// 默认的构造函数，检查间隔为60秒检查一次
        /// </summary>
        public BatteryUtility()
            : this(60 * 1000)
        {

        }

        System.Threading.Timer timer;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="interval">检查的频率毫秒数如（2000）</param>
        public BatteryUtility(int interval)
        {
            // The interval must be stored before StartWatch, because the timer takes its period
            // from it when created.
            this._interval = interval;
            StartWatch();
        }

        /// <summary>
        /// These are volatile because the timer callback writes them on a pool thread while
        /// property getters read them on other threads.
        /// </summary>
        volatile BatvalueEnum lastValue;
        volatile bool warning = false;
        /// <summary>
        /// 启动监视
        /// </summary>
        public void StartWatch()
        {
            if (timer == null)
            {
                // A due time of 0 makes the first check run at once, then repeat every _interval
                // milliseconds on a thread-pool thread.
                timer = new Timer(new TimerCallback(this._OnBatteryChanged), null, 0, _interval);
            }
        }

        /// <summary>
        /// 改变监视时间
        /// </summary>
        /// <param name="interval"></param>
        public void ChangeTime(int interval)
        {
            // A due time of 0 triggers an immediate poll, then repeats every interval ms. timer is
            // null after StopWatch, so StartWatch must come first.
            timer.Change(0, interval);
        }

        /// <summary>
        /// 停止监视
        /// </summary>
        public void StopWatch()
        {

            // Timeout.Infinite stops further ticks before the cached state is reset. Resetting
            // lastPower to None makes the next Powerstatus read poll on demand.
            timer.Change(Timeout.Infinite, 0);
            this.lastValue = BatvalueEnum.None;
            this.lastPower = PowerStatus.None;

            timer.Dispose();
            timer = null;

        }

        /// <summary>
        /// None means no status is known yet, and it is the cue for Powerstatus to poll.
        /// </summary>
        volatile PowerStatus lastPower = PowerStatus.None;
        /// <summary>
        /// 当前状态
        /// </summary>
        public PowerStatus Powerstatus
        {
            get
            {
                if (lastPower == PowerStatus.None)
                {
                    _OnBatteryChanged(null);
                }
                return lastPower;
            }
        }

        /// <summary>
        /// 引发电量变化事件
        /// </summary>
        /// <param name="Value">注意并未使用该参数</param>
        protected virtual void _OnBatteryChanged(object Value)
        {
            if (this.batchange != null)
            {

                // The native call fills this through ref, and its int return is cast to
                // PowerStatus below.
                uint value = 0;

                int powerstatus = PosModule.SpGetBatState(ref value);

                this.bvalue = value;
                BatvalueEnum batvalue = BatvalueEnum.None;
                // The thresholds are tested from the top down and the first match wins. For
                // example, 4000 gives High, 3700 gives Low (at least 3650 but under 3720), and
                // 3600 gives xLow.
                if (value >= 4120)
                {
                    batvalue = BatvalueEnum.xHigh;
                }
                else if (value >= 3900)
                {


                    batvalue = BatvalueEnum.High;
                }
                else if (value >= 3720)
                {
                    batvalue = BatvalueEnum.Normal;
                }
                else if (value >= 3650)
                {
                    batvalue = BatvalueEnum.Low;
                }
                else
                {
                    batvalue = BatvalueEnum.xLow;
                }

                PowerStatus psta = (PowerStatus)powerstatus;
                // On AC every poll raises an event whether or not anything changed:
                // BatteryCompleted at xHigh if attached, otherwise BatteryChanged.
                if (psta == PowerStatus.AC)//充电状态
                {
                    if (batvalue == BatvalueEnum.xHigh)
                    {
                        if (this.batcompleted != null)
                        {
                            batcompleted.Invoke(batvalue, psta);
                        }
                    }
                    else
                    {
                        batchange.Invoke(batvalue, psta);
                    }

                    lastValue = batvalue;
                    lastPower = psta;
                }
                else//电池工作状态下
                {
                    // Off AC, an event is raised only when the level changed or is xLow, so xLow
                    // repeats BatteryChanged and LowBattery on every poll. For example, a change
                    // from Normal to Low raises BatteryChanged once, and a second Low poll raises
                    // nothing unless the power status changed.
                    if (batvalue == BatvalueEnum.xLow || (batvalue != lastValue))
                    {
                        // Level changes are reported only under Battery status; any other status
                        // falls through to the status check below without updating lastValue.
                        if (psta == PowerStatus.Battery)
                        {
                            batchange.Invoke(batvalue, psta);
                            switch (batvalue)
                            {
                                case BatvalueEnum.High:
                                    break;
                                case BatvalueEnum.xLow:
                                    if (!warning && lowbattery != null)
                                    {
                                        lowbattery.Invoke(batvalue, psta);
                                    }
                                    break;
                                default: break;
                            }


                            lastValue = batvalue;
                            lastPower = psta;
                            // Returning here skips the status check, since both cached values were
                            // just updated.
                            return;
                        }
                    }

                    // This reports a status switch that the level test did not catch. For example,
                    // moving from AC to Battery at an unchanged Normal level raises BatteryChanged
                    // here.
                    if (psta != lastPower)
                    {
                        batchange.Invoke(batvalue, psta);
                        lastPower = psta;
                        lastValue = batvalue;
                    }
                }






            }
        }





        #endregion

    }
}
