namespace ZenbeNia.Device.Scan
{
    #region 条形码标识
    /// <summary>
    /// 条形码标识
    /// </summary>
    public enum BarcodeType
    {
        ///<summary> ISBT_128 </summary>
        ISBT_128 = 2,
        ///<summary> CODE_39  内长39 </summary>
        CODE_39 = 3,
        ///<summary> UPC_E1 </summary>
        UPC_E1 = 4,
        ///<summary> CODE_93 </summary>
        CODE_93 = 5,
        ///<summary> ENA_8  ENA-8 </summary>
        ENA_8 = 6,
        ///<summary> ITF_25  交叉2/5 </summary>
        ITF_25 = 7,
        ///<summary> CODE_11 </summary>
        CODE_11 = 8,
        ///<summary> MSI </summary>
        MSI = 9,
        ///<summary> CODE_128 </summary>
        CODE_128 = 10,
        ///<summary> CHINA_2_5 </summary>
        CHINA_2_5 = 11,
        ///<summary> UCC_EAN_128 </summary>
        UCC_EAN_128 = 12,
        /// <summary>Code Bar</summary>
        Code_Bar = 13,
        ///<summary> RSS_14 </summary>
        RSS_14 = 14,
        ///<summary> RSS_Limited </summary>
        RSS_Limited = 15,
        ///<summary> RSS_Expander </summary>
        RSS_Expander = 16,
        ///<summary> UPC_A </summary>
        UPC_A = 17,
        ///<summary> UPC_E </summary>
        UPC_E = 18,
        ///<summary> ENA_13   ENA-13 </summary>
        ENA_13 = 19
    }
    #endregion

    #region 扫描器声音类型
    /// <summary>
    /// 扫描器声音类型
    /// </summary>
    public enum ScanSoundType
    {
        /// <summary>
        /// 为声音
        /// </summary>
        Sound = 0,
        /// <summary>
        /// 电机振动
        /// </summary>
        Motor = 1,
        /// <summary>
        /// 蜂鸣声
        /// </summary>
        Beep = 2,
        /// <summary>
        /// 有声音并带有震动
        /// </summary>
        SoundAndMotor = 3,
        /// <summary>
        /// 蜂鸣带有震动
        /// </summary>
        BeepAndMotor = 4,
        /// <summary>
        /// 关闭声音
        /// </summary>
        Closed = 5
    };
    #endregion

    #region 条形码类型
    /// <summary>
    /// 扫描条码类型
    /// </summary>
    public enum ScanType : int
    {
        /// <summary>
        /// Values are the codes passed to the device, so they are not consecutive and must not be
        /// renumbered.
        /// </summary>
        None = -1,
        /// <summary>
        /// Note the order: ScanEmptySound is 3 and Sound is 2, the opposite of declaration order.
        /// </summary>
        ScanEmptySound = 3,
        Sound = 2
    };
    #endregion
}
