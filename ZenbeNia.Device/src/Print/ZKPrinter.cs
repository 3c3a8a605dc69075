/*
 * Wraps a native label-printer library through platform invoke, exposing each native function as a
 * one-line instance method that passes its arguments on unchanged. The native functions take no
 * handle, so the library keeps the port and page state itself. This class holds no fields, and
 * every instance drives that one shared state. Drawing calls take no page argument and act on
 * whatever page the library currently holds after CreatePrintPage. The goto-mark methods feed
 * paper while searching for a mark, and the check methods return the library's paper and cover
 * status codes.
 */
using System;
namespace ZenbeNia.Device.Print
{

    /// <summary>
    /// 中控巴枪打印机封装组件
    /// </summary>
    public class ZKPrinter
    {
        #region 平台调用

        /// <summary>
        /// The bare file name means the DLL is found by the platform's normal search when a native
        /// function is first called. A missing DLL therefore fails at that first call, not when a
        /// ZKPrinter is constructed.
        /// </summary>
        private const string DllSdk = @"zp_sdk.dll";

        /// <summary>
        /// The baud rate is a UInt64 here, so OpenPort widens its int argument to match.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern bool zp_open(int Port, UInt64 Baudrate);

        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern void zp_close();

        /// <summary>
        /// Unlike zp_draw_text, this takes float coordinates and height and carries its own font
        /// settings on every call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern void zp_draw_text_ex(float x, float y, string text, string FontName, float FontHeight, int Angle, bool Bold, bool Italic, bool Underline);

        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern int zp_check_no_paper();

        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern int zp_check_cover_opened();

        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern bool zp_goto_mark_left(int MaxFeedMM);

        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern bool zp_goto_mark_right(int MaxFeedMM);

        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern bool zp_goto_mark_label(int MaxFeedMM);

        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern bool zp_goto_mark_any(int MaxFeedMM);

        /// <summary>
        /// The bool result is returned as is by CreatePrintPage.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern bool zp_page_create(double PageWidthMM, double PageHeightMM, bool Rotate);

        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern bool zp_page_print();

        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern void zp_page_free();

        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern void zp_page_clear();

        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern void zp_draw_text(double x, double y, string text);

        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern void zp_page_set_font(string FontName, double FontHeight, int Angle, bool Bold, bool Italic, bool Underline);

        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern void zp_draw_line(double x0, double y0, double x1, double y1, int PenWidth);

        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern void zp_draw_bitmap(string RelateBitmapFileName, double left, double top, double right, double bottom);

        /// <summary>
        /// BarcodeType marshals as its underlying int, so the enum values 0, 1 and 2 reach the
        /// library unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern bool zp_draw_barcode(double x, double y, string pData, BarcodeType TypeCode, double Height, int LineWidth, int Rotate);

        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern void zp_draw_rect(double left, double top, double right, double bottom, int PenWidth);

        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern void zp_page_set_pen(int PenWidth);

        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern bool zp_goto_mark_lable_begin(int MaxFeedMM);

        [System.Runtime.InteropServices.DllImport(DllSdk)]
        private static extern bool zp_goto_mark_lable_end(int MaxFeedMM);
        #endregion

        #region 托管接口
        /// <summary>
        /// 条码类型枚举
        /// </summary>
        public enum BarcodeType
        {
            /// <summary>
            /// Code128
            /// </summary>
            BarcodeCode128 = 0,
            /// <summary>
            /// Code39
            /// </summary>
            BarcodeCode39 = 1,
            /// <summary>
            /// Code93
            /// </summary>
            BarcodeCode93 = 2,
        }

        /// <summary>
        /// 定位标签结束，配合goto_mark_lable_begin使用，中间打印标签内容，变长标签
        /// </summary>
        /// <param name="MaxFeedMM">走纸距离</param>
        /// <returns></returns>
        public bool goto_mark_lable_end(int MaxFeedMM)
        {
            // This ends a variable-length label begun by goto_mark_lable_begin. MaxFeedMM bounds
            // the paper feed, and the library's bool is returned as is.
            return zp_goto_mark_lable_end(MaxFeedMM);
        }

        /// <summary>
        /// 定位标签开始，配合zp_goto_mark_lable_end使用，中间打印标签内容，变长标签.指定走纸时发现标签开始位置，找到后，继续走一段指定距离，然后停下来 
        /// </summary>
        /// <param name="MaxFeedMM">走纸距离</param>
        /// <returns></returns>
        public bool goto_mark_lable_begin(int MaxFeedMM)
        {
           // Content for a variable-length label is drawn and printed between this call and
           // goto_mark_lable_end.
           return zp_goto_mark_lable_begin(MaxFeedMM);
        }

        /// <summary>
        /// 设置当前页的笔尖宽度
        /// </summary>
        /// <param name="penWidth"></param>
        public void SetDrawPen(int penWidth)
        {
            // The pen width is set on the library's current page; the line and rectangle calls
            // still take their own width argument.
            zp_page_set_pen(penWidth);
        }

        /// <summary>
        /// 绘制矩形
        /// </summary>
        public void DrawPrintRectangle(double left, double top, double right, double bottom, int penWidth)
        {
            // No result is returned, so a failed draw cannot be seen here.
            zp_draw_rect(left, top, right, bottom, penWidth);

        }


        /// <summary>
        /// 绘制条码
        /// </summary>
        public bool DrawPrintBarcode(double x, double y, string pData, BarcodeType typeCode, double height, int lineWidth, int rotate)
        {
            // A false from the library passes straight to the caller, and no exception is raised.
            return zp_draw_barcode(x, y, pData, typeCode, height, lineWidth, rotate);
        }

        /// <summary>
        /// 绘制位图
        /// </summary>
        public void DrawPrintImage(string relateBitmapFileName, double left, double top, double right, double bottom)
        {
           // The file name is passed as given and nothing is returned, so a missing bitmap cannot
           // be detected here.
           zp_draw_bitmap(relateBitmapFileName, left, top, right, bottom);
        }

        /// <summary>
        /// 绘制直线
        /// </summary>
        public void DrawPrintLine(double x0, double y0, double x1, double y1, int penWidth)
        {
            // Both end points and the pen width are passed per call.
            zp_draw_line(x0, y0, x1, y1, penWidth);
        }

        /// <summary>
        /// 设置打印页字体
        /// </summary>
        public void SetPrintPageFont(string fontName, double fontHeight, int angle, bool bold, bool italic, bool underline)
        {
            // This changes library page state only and draws nothing itself.
            zp_page_set_font(fontName, fontHeight, angle, bold, italic, underline);
        }

        /// <summary>
        /// 绘制文本
        /// </summary>
        /// <param name="x">横坐标</param>
        /// <param name="y">纵坐标</param>
        /// <param name="text">文本内容</param>
        public void DrawPrintText(
            double x,
           double y,
           string text
            )
        {
            // This takes no font arguments; use DrawPrintTextEx to give the font per call.
            zp_draw_text(x, y, text);
        }

        /// <summary>
        /// 绘制文本
        /// </summary>
        /// <param name="x">横坐标</param>
        /// <param name="y">纵坐标</param>
        /// <param name="text">文本内容</param>
        /// <param name="fontname">字体</param>
        /// <param name="fontheight">字体高度</param>
        /// <param name="angle">角度</param>
        /// <param name="bold">是否加粗</param>
        /// <param name="italic">是否倾斜</param>
        /// <param name="underline">是否在文字下划线</param>
        public void DrawPrintTextEx(
            float x,
           float y,
           string text,
           string fontname,
           float fontheight,
           int angle,
           bool bold,
           bool italic,
           bool underline
            )
        {
            // The float parameters match zp_draw_text_ex, so callers holding doubles must narrow
            // them.
            zp_draw_text_ex(x, y, text, fontname, fontheight, angle, bold, italic, underline);
        }

        /// <summary>
        /// 清理打印页
        /// </summary>
        public void ClearPrintPage()
        {
            // This clears what has been drawn on the current page.
            zp_page_clear();
        }

        /// <summary>
        /// 在内存中释放一页
        /// </summary>
        public void FreePrintPage()
        {
            // This releases the library's page, so drawing after this needs a new CreatePrintPage.
            zp_page_free();
        }

        /// <summary>
        /// 打印一页
        /// </summary>
        public bool PrintPage()
        {
            // The library's bool is returned unchanged, so the caller must check it.
            return zp_page_print();
        }

        /// <summary>
        /// 创建打印页
        /// </summary>
        public bool CreatePrintPage(double pagewidth,double pageheight,bool rotate)
        {
            // If this returns false, later draw calls still run, because they take no page
            // argument; check the result first.
            return zp_page_create(pagewidth, pageheight, rotate);
        }

        /// <summary>
        /// 找到下一个物理标签起点
        /// </summary>
        /// <returns></returns>
        public bool GotoMarkAny(int maxFeedMm)
        {
            // maxFeedMm caps how far paper feeds while searching, and the bool reports whether the
            // library succeeded.
            return zp_goto_mark_any(maxFeedMm);
        }

        /// <summary>
        /// 找到黑标起点
        /// </summary>
        /// <returns></returns>
        public bool GotoMarkLabel(int maxFeedMm)
        {
            // Like GotoMarkAny, maxFeedMm caps the feed and the library's bool is returned.
            return zp_goto_mark_label(maxFeedMm);
        }

        /// <summary>
        /// 右走纸到下一个标签开始位置
        /// </summary>
        /// <param name="maxFeedMm"></param>
        /// <returns></returns>
        public bool GotoMarkRight(int maxFeedMm)
        {
            // This passes maxFeedMm straight to the native call and returns its bool.
            return zp_goto_mark_right(maxFeedMm);
        }

        /// <summary>
        /// 左走纸到下一个标签开始位置
        /// </summary>
        /// <param name="maxFeedMm"></param>
        /// <returns></returns>
        public bool GotoMarkLeft(int maxFeedMm)
        {
            // This passes maxFeedMm straight to the native call and returns its bool.
            return zp_goto_mark_left(maxFeedMm);
        }

        /// <summary>
        /// 获取打印机上盖状态
        /// </summary>
        /// <returns>0:上盖合上 1:上盖打开 </returns>
        public int CheckCoverOpened()
        {
            // The library's int is returned unchanged, including any value other than 0 or 1.
            return zp_check_cover_opened();
        }

        /// <summary>
        /// 获取打印机缺纸状态
        /// </summary>
        /// <returns>0:有纸 1:缺纸 </returns>
        public int CheckNoPaper()
        {
            // The library's int is returned unchanged, including any value other than 0 or 1.
            return zp_check_no_paper();
        }

        /// <summary>
        /// 打开串口参数
        /// </summary>
        /// <returns>True成功 False失败</returns>
        public bool OpenPort()
        {
            // The int from Printer.GetBthPrinterCom is used as the port number without checking,
            // together with a fixed rate of 115200.
            int printercom = Printer.GetBthPrinterCom();

            return OpenPort(printercom, 115200);
        }

        /// <summary>
        /// 打开串口参数
        /// </summary>
        /// <param name="port">串口号</param>
        /// <param name="baudrate">波特率</param>
        /// <returns>True成功 False失败</returns>
        public bool OpenPort(int port, int baudrate)
        {
            // Widening int to ulong sign-extends, so a negative rate such as -1 reaches the
            // library as 18446744073709551615.
            return zp_open(port, (ulong)baudrate);
        }

        /// <summary>
        /// 关闭串口
        /// </summary>
        public void ClosePort()
        {
            // This closes the port in the shared native state, which affects every ZKPrinter
            // instance.
            zp_close();
        }
        #endregion
    }
}
