/*
 * Groups font, rotation, barcode type and printer port settings as plain mutable properties with
 * defaults. Each setter stores its value unchanged, with no range or null check, so any code that
 * reads these values must cope with codes outside the documented ones.
 */
namespace ZenbeNia.PdaDemo.Printer
{
    public class FontStyle
    {
        /// <summary>
        /// A new instance starts with this font name. Setting FontName to null is accepted and
        /// stored as is.
        /// </summary>
        private string _fontName = "微软雅黑";
        /// <summary>
        /// 字体
        /// </summary>
        public string FontName
        {
            get
            {
                return this._fontName;
            }
            set
            {
                this._fontName = value;
            }
        }


        /// <summary>
        /// The default height is 3, and the unit is not fixed here. Zero or negative values are
        /// stored without complaint.
        /// </summary>
        private double _fontHeight = 3;
        /// <summary>
        /// 字体高度
        /// </summary>
        public double FontHeight
        {
            get
            {
                return this._fontHeight;
            }
            set
            {
                this._fontHeight = value;
            }
        }


        /// <summary>
        /// Starts at 0. This is kept separate from Rotate, which carries the coded rotation
        /// directions.
        /// </summary>
        private int _angle = 0;
        /// <summary>
        /// 角度 对于标签打印无效
        /// </summary>
        public int Angle
        {
            get
            {
                return this._angle;
            }
            set
            {
                this._angle = value;
            }
        }


        /// <summary>
        /// Bold, Italic and Underline all default to false, so a fresh style is plain text.
        /// </summary>
        private bool _bold = false;
        /// <summary>
        /// 是否加粗
        /// </summary>
        public bool Bold
        {
            get
            {
                return this._bold;
            }
            set
            {
                this._bold = value;
            }
        }


        private bool _italic = false;
        /// <summary>
        /// 是否斜体
        /// </summary>
        public bool Italic
        {
            get
            {
                return this._italic;
            }
            set
            {
                this._italic = value;
            }
        }


        private bool _underline = false;
        /// <summary>
        /// 是否下划线
        /// </summary>
        public bool Underline
        {
            get
            {
                return this._underline;
            }
            set
            {
                this._underline = value;
            }
        }


        /// <summary>
        /// 打印条码的格式
        /// 0 EAN-13条码 
        /// 1 EAN-8条码 
        /// 2 UPC-E条码 
        /// 3 UPC-A条码 
        /// 4 Code 128条码 
        /// 5 Code 39条码,包括标准代码39,EXCODE代码 39,QRCODE
        /// </summary>
        private int _barcodetype = 0;
        /// <summary>
        /// 以堆栈方式打印条码的格式
        /// </summary>
        public int BarcodeType
        {
            // Returns the stored code, which is 0 (EAN-13) unless set. This class does no mapping
            // from the code to a barcode symbology.
            get
            {
                return this._barcodetype;
            }
            set
            {
                this._barcodetype = value;
            }
        }


        /// <summary>
        /// The default 0 means forward, unrotated output. Values above 7 are not in the list below,
        /// but the setter still accepts them.
        /// </summary>
        private int _rotate = 0;
        /// <summary>
        /// 文本旋转方向 0（不旋转）、1（仅针对标签打印）、2（温度传感]）和3（反向），它的作用是将要打印的文本变成反向文本输出。
        /// 0	标签打印机或文本打印机正向打印 或 单张卡片按0度旋转打印
        /// 1	仅针对标签打印机的旋转方向
        /// 2	标签打印机或文本打印机反向打打印 或 单张卡片按180度旋转打印
        /// 3	按反向打印
        /// 4     按90°顺时针旋转打印
        /// 5     按90°逆时针旋转打印
        /// 6     按90°顺时针旋转打印左右镜像打印
        /// 7     按90°逆时针旋转打印左右镜像打印
        /// 根据：《可携式感温条码机电子印花标签打印机 通讯协议 2014年7月28日 V1.41》
        /// </summary>
        public int Rotate
        {
            get
            {
                return this._rotate;
            }
            set
            {
                this._rotate = value;
            }
        }


        /// <summary>
        /// The default 9 selects label printing according to the list below. For example, setting 5
        /// selects card printer port 2, because 4 to 7 map to ports 1 to 4.
        /// </summary>
        private int _port = 9;
        /// <summary>
        /// 打印机端口
        /// 默认9
        /// 4~7用于卡片打印机端口1~4; 
        /// 8用于TTDZ-108-H 及本机活体客服DTU热敏打印机或普通PC打印机端口; 
        /// 9或其他值用于打印标签。
        /// </summary>
        public int Port
        {
            get
            {
                return this._port;
            }
            set
            {
                this._port = value;
            }
        }

    }
}
