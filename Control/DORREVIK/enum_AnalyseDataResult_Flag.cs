namespace Control.DORREVIK
{
    /// <summary>
    /// ClsRealTimeControl.CheckData 的直接返回值（frmASSETMain 第一步分派）
    /// </summary>
    public enum enum_AnalyseDataResult_Flag
    {
        /// <summary>
        /// 打开应答 FD FC FF
        /// </summary>
        SEND_START_FLAG = 0xFF,
        /// <summary>
        /// 关闭应答 FD FC 00
        /// </summary>
        SEND_CLOSE_FLAG = 0x00,
        /// <summary>
        /// 校验和错误
        /// </summary>
        SEND_ERROR_FLAG = 0xFE,
        /// <summary>
        /// 基站应答 FD FC 01
        /// </summary>
        SCAN_DATA_FLAG = 0x01,
        /// <summary>
        /// 基站应答 FD FC 02：继续分派
        /// </summary>
        QUERY_FLAG = 0x02,
        /// <summary>
        /// 基站应答 FD FC 03
        /// </summary>
        QUERYGOOD_FLAG = 0x03,
        /// <summary>
        /// 基站应答 FD FC 04
        /// </summary>
        QUERYNEXT_FLAG = 0x04
    }
}
