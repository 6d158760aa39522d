namespace Control.DORREVIK
{
    /// <summary>
    /// 后台通讯码（frmASSETMain）：CheckData 返回值 XOR COMMUNICATIONMODE_UP 得终端命令字，
    /// XOR COMMUNICATIONMODE_DOWN 得 USB 记录类型；PACKAGETYPE_* 是查询请求的类型字节；
    /// COMMUNICATIONMODE_GOODSINFO/GOODSINDEXINFO/UPDATE/USBDATA 是下载、上传命令码。
    /// </summary>
    public enum enum_BackGround
    {
        /// <summary>
        /// 终端上行标志（XOR 掩码）
        /// </summary>
        COMMUNICATIONMODE_UP = 0x40,
        /// <summary>
        /// USB 上传标志（XOR 掩码）
        /// </summary>
        COMMUNICATIONMODE_DOWN = 0x80,
        /// <summary>
        /// 扫描数据（命令 01）
        /// </summary>
        COMMUNICATIONMODE_DATA = 0x01,
        /// <summary>
        /// 查询请求（命令 02）
        /// </summary>
        COMMUNICATIONMODE_QUERYID = 0x02,
        /// <summary>
        /// 商品文件下载命令
        /// </summary>
        COMMUNICATIONMODE_GOODSINFO = 0x91,
        /// <summary>
        /// 程序更新下载命令
        /// </summary>
        COMMUNICATIONMODE_UPDATE = 0x92,
        /// <summary>
        /// USB 上传命令；USB 记录 01 LL 93
        /// </summary>
        COMMUNICATIONMODE_USBDATA = 0x93,
        /// <summary>
        /// 商品索引文件下载命令
        /// </summary>
        COMMUNICATIONMODE_GOODSINDEXINFO = 0x94,

        /// <summary>
        /// 查询类型 1：只回头部
        /// </summary>
        SEND_QUERYDATA_FLAG = 0x01,
        /// <summary>
        /// 查询类型 2：只回头部
        /// </summary>
        SEND_AUTO_QUERYDATA_FLAG = 0x02,
        /// <summary>
        /// 命令 03 / 查询类型 3；XOR COMMUNICATIONMODE_DOWN 后为 USB 记录 01 LL 03
        /// </summary>
        SEND_DATA_FLAG = 0x03,
        /// <summary>
        /// 命令 04 / 查询类型 4
        /// </summary>
        ERROR_FLAG = 0x04,

        /// <summary>
        /// 商品资料查询
        /// </summary>
        PACKAGETYPE_GOODSINFO = 0x10,
        /// <summary>
        /// 分包查询（类型 17–20、24，同 ClsRealTimeControl.AnalyseQueryData3）
        /// </summary>
        PACKAGETYPE_ERROR = 0x11,
        PACKAGETYPE_NOEXISTDATA = 0x12,
        PACKAGETYPE_EXISTDATA = 0x13,
        PACKAGETYPE_QUERYINFOEND = 0x14,
        PACKAGETYPE_TIMEUP = 0x18,
        /// <summary>
        /// 翻页（不应答）
        /// </summary>
        PACKAGETYPE_FORWARD = 0x21,
        PACKAGETYPE_BACK = 0x22,
        PACKAGETYPE_FIRST = 0x23
    }
}
