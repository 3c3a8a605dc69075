using System.IO.Ports;
using System.Text;
using ZSDK_API.Comm;

namespace ZenbeNia.Device.Print
{
    /// <summary>
    /// 斑马打印机
    /// </summary>
    public class ZebraPrinter
    {
        private string _printCom;
        private string _printmacAddress;
        private SerialPort _serialPort;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="printCom">通讯端口</param>
        /// <param name="printmacAddress">Mac地址</param>
        public ZebraPrinter(string printCom,string printmacAddress)
        {
                  _printCom = string.Empty;
            _printmacAddress = string.Empty;
            _printCom = printCom;
            _printmacAddress= printmacAddress   ;
        
        
        }

        /// <summary>
        /// 打开并初始化Zebra Print
        /// </summary>
        public void OpenZebraPort()
        {
                        // The port name is built as "COM" plus the stored value, so printCom must
                        // be the bare port number, e.g. "3" gives "COM3", at 115200 baud.
                        _serialPort = new SerialPort(string.Format("COM{0}", _printCom), 115200);
            _serialPort.ReadTimeout = 5 * 1000;
            _serialPort.WriteTimeout = 3 * 1000;

            _serialPort.Open();

                        return;

        }

        /// <summary>
        /// 关闭Zebra Print
        /// </summary>
        public void CloseZebraPort() {
            
                // Guards against closing before OpenZebraPort has ever created the port.
                if (_serialPort != null)
                {
                    _serialPort.Close();
                }
                return ;

        }

        /// <summary>
        /// 发送标签数据
        /// </summary>
        /// <param name="data">数据</param>
        public void PrintData(string data)
        {
                // Encoding.Default uses the machine's ANSI code page, so the printed bytes for
                // non-ASCII text depend on the system locale.
                byte[] sendData = System.Text.Encoding.Default.GetBytes(data);
            // Printing goes over Bluetooth to the MAC address, not the serial port opened by
            // OpenZebraPort; each call opens and closes its own connection.
            var conn = new BluetoothPrinterConnection(_printmacAddress);
            conn.Open();
            try
            {
                conn.Write(sendData);
                // The pause gives the printer time to receive the data before the connection is
                // closed.
                System.Threading.Thread.Sleep(500);
            }
            finally
            {
                conn.Close();
            }

        }

        /// <summary>
        /// 设置标签幅面
        /// </summary>
        /// <param name="data"></param>
        /// <param name="pointx">坐标</param>
        /// <param name="pointy">坐标</param>
        /// <param name="height">高度</param>
        public void PrintStart(StringBuilder data,int pointx,int pointy,int height){
            
                // Starts a label; height fills {2} while origin x and y fill {0},{1}, e.g.
                // (10,20,400) gives "^XA^LL400^LH10,20". Must be paired with PrintEnd.
                data.Append(string.Format("^XA^LL{2}^LH{0},{1}", pointx, pointy, height));
                return ;

        }

        /// <summary>
        /// 打印线条
        /// </summary>
        /// <param name="data"></param>
        /// <param name="x1">坐标</param>
        /// <param name="y1">坐标</param>
        /// <param name="x2">坐标</param>
        /// <param name="y2">坐标</param>
        /// <param name="flen">线宽</param>
        public void PrintLine(StringBuilder data,int x1,int y1,int x2,int y2,int flen) {
            
                // x2 and y2 fill the box width and height fields, not an end point, so they are
                // passed as sizes.
                data.Append(string.Format("^FO{0},{1}^GB{2},{3},{4}^FS", x1, y1, x2, y2, flen));
                return ;

        }

        /// <summary>
        /// 编码方式
        /// </summary>
        /// <param name="data"></param>
        /// <param name="encoding">字符操作</param>
        public void SetPrintEncoding(StringBuilder data, string encoding) {
            
                data.Append(string.Format("^CW{0}", encoding));
                return ;

        }

        /// <summary>
        /// 设置字库大小
        /// </summary>
        /// <param name="data"></param>
        /// <param name="h">横向</param>
        /// <param name="v">纵向</param>
        public void ScaleFont(StringBuilder data, int h, int v)
        {
            
                // ^CF takes font, height and width; the font is left as it is, the vertical size
                // is the height and the horizontal size the width.
                data.Append(string.Format("^CF,{1},{0}", h, v));
                return ;

        }


        /// <summary>
        /// 设置打印模式
        /// </summary>
        /// <param name="data"></param>
        /// <param name="mode">标记(N = Normal, R=Reverse, I=Inverted, B=Bold.)</param>
        public void SetPrintMode(StringBuilder data, string mode)
        {
            
                data.Append(string.Format("^FW{0}", mode));
                return ;

        }

        /// <summary>
        /// 写入打印
        /// </summary>
        /// <param name="data"></param>
        /// <param name="fontfile">字库</param>
        /// <param name="x">坐标</param>
        /// <param name="y">坐标</param>
        /// <param name="text">打印内容</param>
        public void AttachPrintText(StringBuilder data, string fontfile, int x, int y, string text) {
            
                // text is inserted unescaped, so a '^' or '~' in it would be read as a command.
                data.Append(string.Format("^A{0}^FO{1},{2}^FD{3}^FS",fontfile, x, y, text));
                return ;

        }



        /// <summary>
        /// 打印结束
        /// </summary>
        /// <param name="data"></param>
        public void PrintEnd(StringBuilder data) {
            
                // Closes the label opened by PrintStart; data sent without it is not printed as a
                // complete label.
                data.Append("^XZ");
                return ;

        }
    }
}
