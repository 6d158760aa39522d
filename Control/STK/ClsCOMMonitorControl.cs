using System;
using Control.DORREVIK;

namespace Control.STK
{
    /// <summary>
    /// 串口实时通讯的公共基类：帧类型、查询类型和掩码。
    /// CheckData 的返回值按三步分派：先直接比较 Steps（433 基站应答 FD FC XX 原样返回 XX，
    /// 校验失败 0xFE）；再 XOR SHTPMASK 得到终端帧的命令字（FD FA .. cmd，返回 0x40^cmd）；
    /// 最后 XOR PCMASK 得到 USB 上传记录（01 LL 03|93，返回 0x80^data[2]）。
    /// 取值与 frm787Main 中直接写数字的同一段分派一致。
    /// </summary>
    public class ClsCOMMonitorControl
    {
        /// <summary>
        /// 终端帧标志：CheckData 返回值 XOR 0x40 得到命令字
        /// </summary>
        public const byte SHTPMASK = 0x40;

        /// <summary>
        /// USB 上传标志：CheckData 返回值 XOR 0x80 得到记录类型；查询应答中模糊查询的类型字节也用它置最高位
        /// </summary>
        public const byte PCMASK = 0x80;

        /// <summary>
        /// 下载文件的块长度：一条记录不跨块，块尾补 0（与其他下载文件的 4096 字节页相同）
        /// </summary>
        public const int DATA_BLOCK_SAVELENGTH = 4096;

        /// <summary>
        /// 帧步骤（命令字）
        /// </summary>
        public enum Steps
        {
            /// <summary>
            /// 打开应答 FD FC FF
            /// </summary>
            FrameHead_First = 0xFF,
            /// <summary>
            /// 关闭应答 FD FC 00
            /// </summary>
            FrameEnd = 0x00,
            /// <summary>
            /// 校验和错误（CheckData 返回 254）
            /// </summary>
            FrameParams_Error = 0xFE,
            /// <summary>
            /// 扫描数据（命令 01）
            /// </summary>
            FrameParams_Data = 0x01,
            /// <summary>
            /// 查询请求（命令 02）
            /// </summary>
            FrameHead_Request = 0x02,
            /// <summary>
            /// 命令 03；XOR PCMASK 后为 USB 上传记录（01 LL 03）
            /// </summary>
            FrameHead_Dispatch = 0x03,
            /// <summary>
            /// 命令 04
            /// </summary>
            FrameHead_DBOpt = 0x04
        }

        /// <summary>
        /// 查询请求的类型字节（请求帧第 5 字节）。
        /// 通用查询按 ClsRealTimeControl.AnalyseQueryData3 能解析的类型取值；
        /// HYSOFTDB 按 ClsHYDBRealTimeControl.AnalyseQueryData 各类型所带字段取值；
        /// SOLRILIN 的类型与 Constant.CommandType.DispensingMachine 相同（ClsBNRealTimeControl 用它选查询条件）。
        /// </summary>
        public enum DataType
        {
            // 通用查询（ClsRealTimeControl.AnalyseQueryData3）
            /// <summary>
            /// 按类型统计记录（getTypeRecordChar；类型 2 带条码，3、4 还带起止时间）
            /// </summary>
            BACKGOODS_NO = 0x02,
            HALFGOODS_NO = 0x03,
            ONLINEREFUND_NO = 0x04,
            /// <summary>
            /// 商品资料查询（条码、自编码、批号）
            /// </summary>
            BARCODE_NAME_QUERY = 0x10,
            /// <summary>
            /// 按条码/自编码查询商品（分包）
            /// </summary>
            BARCODE_BILLNO_QUERY = 0x11,
            /// <summary>
            /// 按条码/自编码查询批次（分包）
            /// </summary>
            BILL_BARCODE_QUERY = 0x12,
            /// <summary>
            /// 按单据查询（分包，带单据号）
            /// </summary>
            QUERY_SHELFLIFE = 0x13,
            /// <summary>
            /// 设置模式（分包，无数据）
            /// </summary>
            SETUPMODE = 0x14,
            /// <summary>
            /// 单据号列表（分包，无查询字段）
            /// </summary>
            QUERY_BILLNOS = 0x18,
            /// <summary>
            /// USB 上传记录 01 LL 93：CheckData 返回 0x13，XOR PCMASK 为 0x93
            /// </summary>
            FIXED_DYNAMIC_DATA_PACKAGET = 0x93,

            // SOLRILIN（ClsBNRealTimeControl.AnalyseQueryData）
            FUNCTION_BAR = (int)Constant.CommandType.DispensingMachine.CMD_GETGOODBYBARCODE,
            BATCH_BAR = (int)Constant.CommandType.DispensingMachine.CMD_GETGOODSBYROW,
            UNDO_FUNCTION_BAR = (int)Constant.CommandType.DispensingMachine.CMD_GETGOODBYGOODSID,
            HALFGOODS_DETAIL = (int)Constant.CommandType.DispensingMachine.CMD_GETSTOCKBYBARCODE,
            BACKGOODS_DETAIL = (int)Constant.CommandType.DispensingMachine.CMD_GETSTOCKBYGOODSID,
            /// <summary>
            /// 坏单信息（ClsBNRealTimeControl.getBadBillInfo）
            /// </summary>
            SET_DEFAULT = 0x0B,

            // HYSOFTDB（ClsHYDBRealTimeControl.AnalyseQueryData 的类型）
            /// <summary>
            /// 无字段
            /// </summary>
            GLOBALPARAMETERSDOWNLOAD = 0x14,
            /// <summary>
            /// 门店编码、POS 号
            /// </summary>
            INORDER_CREATE = 0x15,
            /// <summary>
            /// 门店编码
            /// </summary>
            GET_TODAY_DISCOUNT = 0x16,
            /// <summary>
            /// 门店编码
            /// </summary>
            DOWNLOAD_TODAY_DISCOUNT = 0x17,
            /// <summary>
            /// 九个字段
            /// </summary>
            ORDER_STOCK_CHECK = 0x19,
            /// <summary>
            /// 五个字段
            /// </summary>
            ORDER_AMOUNT_CHERNGED = 0x1A,
            /// <summary>
            /// 七个字段
            /// </summary>
            ORDER_SEND = 0x1B,
            /// <summary>
            /// 门店编码、流水号
            /// </summary>
            DELIVERY_ORDERNO_CHANGED = 0x22,
            /// <summary>
            /// 门店编码、POS 号、供应商（PDA不要单验收发起讯息，35）
            /// </summary>
            NORMAL_DELIVERY_GOODS_CHECK = 0x23,
            /// <summary>
            /// 条码
            /// </summary>
            BARCODE_SEASONCIRCLE_CHECK = 0x24,
            /// <summary>
            /// 门店编码、流水号
            /// </summary>
            INORDERNO_CEHCK = 0x25,
            /// <summary>
            /// 流水号、条码
            /// </summary>
            DELIVERY_GOODS_CHECK = 0x26,
            /// <summary>
            /// 供应商、条码、价格
            /// </summary>
            DELIVERY_PRICE_CHANGED = 0x27,
            /// <summary>
            /// 条码（PDA商品资料查询，40）
            /// </summary>
            BARCODE_GOODSNAME_QUERY = 0x28,
            /// <summary>
            /// 门店编码、POS 号、供应商
            /// </summary>
            BARCODE_SUPPLIER_CHECK = 0x29,
            /// <summary>
            /// 八个字段
            /// </summary>
            DELIVERY_SEND = 0x2A,
            /// <summary>
            /// 供应商、门店编码
            /// </summary>
            LOG_IN = 0x0A,
            /// <summary>
            /// 供应商、价格
            /// </summary>
            NORMAL_DELIVERY_PRICE_CHANGED = 0x30,
            /// <summary>
            /// 流水号、门店编码、供应商、申请人
            /// </summary>
            NORMAL_DELIVERY_SEND = 0x31,
            /// <summary>
            /// 十三个字段
            /// </summary>
            NORMAL_DELIVERY_SEND_DETAIL = 0x32,
            /// <summary>
            /// 门店编码、POS 号
            /// </summary>
            SALE_QUERY = 0x40,
            /// <summary>
            /// 门店编码，两字节记录号（分记录下载）
            /// </summary>
            GOODSDISTRIBUTION_CODE_DOWNLOAD = 0x50
        }
    }
}
