namespace ZenbeNia.Device.Print
{
    /// <summary>
    /// Yanke打印机
    /// </summary>
    public class YanKePrinter
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns>0:成功, 非0:错误代码</returns>
        /// <remarks>
        /// 错误代码:
        /// ENONE,   ERR_BUSY, ERR_INIT_DEVICE,  ERR_TIMEOUT, ERR_DATA_LOST, ERR_CUT_SENSOR,
        /// ERR_PAPER_JAM, ERR_THICK_HEAD, ERR_COVERSIG, ERR_OVERHEAD,ERR_PAPER_ENDD,ERR_NO_OPENPRINT,ERR_PAPER_NEWBEGIN
        /// </remarks>
        public static int Initilize()
        {
            
                // Returns 0 on success and a nonzero code from the remarks list otherwise; callers
                // must check it, since no exception is thrown.
                return PosModule.YkInit();

        }

        /// <summary>
        /// 反初始化
        /// </summary>
        /// <returns>0:成功, 非0:错误代码</returns>
        /// <remarks>
        /// 错误代码:
        /// ENONE,   ERR_BUSY, ERR_INIT_DEVICE,  ERR_TIMEOUT, ERR_DATA_LOST, ERR_CUT_SENSOR,
        /// ERR_PAPER_JAM, ERR_THICK_HEAD, ERR_COVERSIG, ERR_OVERHEAD,ERR_PAPER_ENDD,ERR_NO_OPENPRINT,ERR_PAPER_NEWBEGIN
        /// </remarks>
        public static int Deinitilize()
        {
            
                return PosModule.YkClose();

        }

        /// <summary>
        /// 打印数据
        /// </summary>
        /// <param name="data">数据字符串</param>
        /// <returns>0:成功, 非0:错误代码</returns>
        /// <remarks>
        /// 错误代码:
        /// ENONE,   ERR_BUSY, ERR_INIT_DEVICE,  ERR_TIMEOUT, ERR_DATA_LOST, ERR_CUT_SENSOR,
        /// ERR_PAPER_JAM, ERR_THICK_HEAD, ERR_COVERSIG, ERR_OVERHEAD,ERR_PAPER_ENDD,ERR_NO_OPENPRINT,ERR_PAPER_NEWBEGIN
        /// </remarks>
        public static int PrintData(string data)
        {

            // Sends the string straight to the native printer; any failure appears only in the
            // returned code.
            return PosModule.YkPrintStr(data);

        }

        /// <summary>
        /// 打印条码
        /// </summary>
        /// <param name="type">条码类型</param>
        /// <param name="barcodetext">条码数据文本长度(Length<4096)</param>
        /// <param name="height">条码高度(0-255)</param>
        /// <param name="wide">条码宽度(2-4)</param>
        /// <param name="style">条码是否右对齐(0-左对齐 1-右对齐 2-打印条码上下带数据指示 3-打印条码下带数据指示)</param>
        /// <returns>0:成功, 非0:错误代码</returns>
        /// <remarks>
        /// 此函数支持的条码类型：
        /// 一维码-长距码、一维码-EAN13、一维码-EAN8、一维码-UPC-E、一维码-UPC-A
        /// 错误代码:
        /// ENONE,   ERR_BUSY, ERR_INIT_DEVICE,  ERR_TIMEOUT, ERR_DATA_LOST, ERR_CUT_SENSOR,
        /// ERR_PAPER_JAM, ERR_THICK_HEAD, ERR_COVERSIG, ERR_OVERHEAD,ERR_PAPER_ENDD,ERR_NO_OPENPRINT,ERR_PAPER_NEWBEGIN
        /// </remarks>
        public static int PrintBarcode(BarCodeType type, string barcodetext
            , int height, int wide, int style)
        {
            
                // The barcode type is passed as its integer value, and height (0-255), wide (2-4)
                // and text length (under 4096) are not checked here.
                return PosModule.YkPrintBarcode((int)type, barcodetext, height, wide, style);

        }

    }
}
