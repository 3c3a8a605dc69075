using System;
using System.Text;
using System.IO.Ports;
using System.IO;

namespace ZenbeNia.Device.Wireless
{
    /// <summary>
    /// 蓝牙串口
    /// </summary>
    public class Bluetooth
    {
        private SerialPort serialPort;
        private System.Windows.Forms.Control control;
        private GetDateHandler dataReceived;
        /// <summary>
        /// 数据接收事件
        /// </summary>
        public event GetDateHandler DataReceived
        {
            add
            {
                this.dataReceived += value;
            }
            remove
            {
                this.dataReceived -= value;
            }
        }



        /// <summary>
        /// 新建一个蓝牙模块
        /// </summary>
        public Bluetooth()
        {
            // The port starts as COM8; call SetPortName before Open to use another port.
            serialPort = new SerialPort("COM8");
            serialPort.DataReceived += new SerialDataReceivedEventHandler(SerialPortDataReceived);
            serialPort.ErrorReceived += new SerialErrorReceivedEventHandler(SerialPortErrorReceived);
            // A 500 ms read timeout limits how long Read can block inside the receive handler.
            serialPort.ReadTimeout = 500;
            serialPort.WriteTimeout = 3000;
        }

        private void SerialPortErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            if (dataReceived != null)
            {
                if (control != null)
                {
                    // Control.BeginInvoke queues the handler on the control's UI thread without
                    // waiting, so a Close on that thread cannot deadlock with this event thread;
                    // without a control, handlers run on the serial port's event thread.
                    control.BeginInvoke(dataReceived, false, e.EventType.ToString());
                }
                else
                {
                    dataReceived.Invoke(false, e.EventType.ToString());
                }
            }
        }

        private void SerialPortDataReceived(object sender, SerialDataReceivedEventArgs e)
        {

            SerialPort sp = (SerialPort)sender;
            // An event queued after an earlier one has already read its bytes finds none waiting;
            // Read would then block and throw a timeout on this thread.
            if (sp.BytesToRead == 0)
            {
                return;
            }

            String indata = "";
            int bufferSize = 1024 * 1;
            byte[] data = new byte[bufferSize];
            using (MemoryStream received = new MemoryStream())
            {
                int readCount = 0;
                // Reading continues until no bytes are waiting, so data that arrives in several
                // bursts within one event is joined into one string.
                do
                {
                    readCount = sp.Read(data, 0, bufferSize);
                    if (readCount > 0)
                    {
                        received.Write(data, 0, readCount);
                    }
                } while (sp.BytesToRead > 0);
                byte[] sdata = received.ToArray();
                // ASCII decoding turns any byte above 0x7F into '?', so non-ASCII data is not
                // passed on intact.
                indata = Encoding.ASCII.GetString(sdata, 0, sdata.Length);
                received.Close();
            }
            if (dataReceived != null)
            {
                if (control != null)
                {
                    control.BeginInvoke(dataReceived, true, indata);
                }
                else
                {
                    dataReceived.Invoke(true, indata);
                }
            }
        }

        /// <summary>
        /// 设置用于在界面线程上引发事件的控件
        /// </summary>
        /// <param name="ctl">界面控件</param>
        public void ShowControl(System.Windows.Forms.Control ctl)
        {
            control = ctl;
        }


        /// <summary>
        /// 设置端口名
        /// </summary>
        /// <param name="portName"></param>
        public void SetPortName(string portName)
        {
            serialPort.PortName = portName;
        }

        /// <summary>
        /// 设置波特
        /// </summary>
        /// <param name="rate"></param>
        public void SetBaudRate(int rate)
        {
            serialPort.BaudRate = rate;
        }

        /// <summary>
        /// 打印一行
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public bool PrintLine(string text)
        {
            // WriteLine ends the text with the port's NewLine value; the result is always true,
            // and a failure throws instead.
            serialPort.WriteLine(text);
            return true;
        }

        /// <summary>
        /// 打印原始数据
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public bool PrintData(byte[] buffer)
        {
            serialPort.Write(buffer, 0, buffer.Length);
            return true;
        }


        /// <summary>
        /// 设置读超时时间
        /// </summary>
        /// <param name="timeout"></param>
        public void SetReadTimeout(int timeout)
        {
            serialPort.ReadTimeout = timeout;
        }
        /// <summary>
        /// 设置写超时时间
        /// </summary>
        /// <param name="timeout"></param>
        public void SetWiteTimeout(int timeout)
        {
            serialPort.WriteTimeout = timeout;
        }
        /// <summary>
        /// 打开蓝牙串口
        /// </summary>
        public void Open()
        {
            // Checks IsOpen first, so calling Open more than once is harmless.
            if (!serialPort.IsOpen)
            {
                serialPort.Open();
            }
        }

        /// <summary>
        /// 关闭蓝牙串口
        /// </summary>
        public void Close()
        {
            if (serialPort.IsOpen)
            {
                serialPort.Close();
            }
        }
    }
}
