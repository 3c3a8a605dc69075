using System;
using System.Text;

namespace ZenbeNia.Device.Scan
{
    /// <summary>
    /// 读取范围
    /// </summary>
    public enum RFIDScanLen { 
        /// <summary>
        /// 短距离
        /// </summary>
        MinLength = 0,
        /// <summary>
        /// 中距离
        /// </summary>
        MiddleLength = 1,
        /// <summary>
        /// 长距离
        /// </summary>
        MaxLength = 2
    }

    /// <summary>
    /// 扫描模式
    /// </summary>
    public enum RFIDScanQty { 
        /// <summary>
        /// 单打模式
        /// </summary>
        SingleQty = 0,
        /// <summary>
        /// 一次递增模式
        /// </summary>
        ManyQtyIncrease = 1,
        /// <summary>
        /// 多次模式，读取在范围内所有可读的EPC
        /// </summary>
        ManyQtyAll = 2
    }

    /// <summary>
    /// RFID标签(超高频)扫描器
    /// </summary>
    public class ScannerRfid
    {
        // 标签太多错误
private const string TOO_MANY_TAGS = "TOO_MANY_TAGS";

/// <summary>
/// 初始化RFID标签(超高频)扫描器
/// </summary>
/// <returns>true:成功, false:失败</returns>
public static int Initilize()
{
            return PosModule.SpRPwrOn();

}

/// <summary>
/// 反初始化RFID标签(超高频)扫描器
/// </summary>
public static void Deinitilize()
{
        PosModule.SpRPwrOff();
        return;

}

/// <summary>
/// 开始扫描
/// </summary>
/// <returns>true:成功, false:失败</returns>
public static bool StartScanThread()
{
            return PosModule.SpRStartScan();

}

/// <summary>
/// 开始扫描
/// </summary>
/// <param name="clearBufferlist">是否清空缓存中的RFID标签列表（OP Only）</param>
/// <returns>true:成功, false:失败</returns>
public static bool StartScanThread(bool clearBufferlist)
{
        // Clearing stops the scan first; the start that follows restarts it on an empty list.
        if (clearBufferlist)
        {
            ClearRFIDList();
        }

            return PosModule.SpRStartScan();

}

/// <summary>
/// 停止扫描
/// </summary>
/// <returns>true:成功, false:失败</returns>
public static bool StopScanThread()
{
            return PosModule.SpRStopScan();

}

/// <summary>
/// 如果Number of tags大于当前设定读取模式的数值时将会放弃扫描
/// </summary>
/// <param name="scanLen"></param>
/// <param name="scanQty"></param>
/// <returns></returns>
public static bool SetScanConfig(RFIDScanLen scanLen, RFIDScanQty scanQty)
{
    
            // Enum values are passed as their underlying integers, so the enum numbering must
            // match what the native config expects.
            return PosModule.SpRConfig((int)scanLen, (int)scanQty);

}

/// <summary>
/// 读取RFID标签列表
/// </summary>
/// <returns>读取的内容，以#作为各个RFID标签的分隔符</returns>
public static string[] ReadRFIDList()
{
        int bufSize = 1000;
        byte[] buf = new byte[bufSize];

        int bytesCopied = 0;
        PosModule.SpRGetResult(buf, bufSize, ref bytesCopied);
        // bytesCopied is compared doubled, treating it as a character count against a byte buffer;
        // for example 600 copied needs 1200 bytes, so the read is retried once with 5000 bytes.
        if (bufSize<(bytesCopied*2))
        {
           bufSize=5000;
           buf = new byte[bufSize];
           PosModule.SpRGetResult(buf, bufSize, ref bytesCopied);
        }

        // Decodes the whole buffer as UTF-16, two bytes per character, so a 1000-byte buffer holds
        // at most 500 characters.
        string content = Encoding.Unicode.GetString(buf, 0, bufSize);

        // The native call leaves unused bytes zeroed; trimming trailing nulls is needed before the
        // sentinel comparison or the split.
        string content2 = content.TrimEnd('\x0');
        // The native layer writes this marker instead of tag data when too many tags are buffered,
        // and it is raised as an exception.
        if (content2 == TOO_MANY_TAGS)
        {
            throw new Exception("标签数过多");
        }

        else
        {
            // Tags are separated by '#'; an empty buffer yields an array holding one empty string,
            // not an empty array.
            return content2.Split('#');
        }
}

/// <summary>
/// 清除缓存中的标签信息
/// </summary>
public static void ClearRFIDList()
{
        // Scanning is stopped before clearing, so after this call, including via
        // StartScanThread(true), the reader is no longer scanning until restarted.
        StopScanThread();
        PosModule.SpRClearList();
        return ;

}
    }
}
