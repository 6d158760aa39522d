namespace Control.STK
{
    /// <summary>
    /// 采集器通讯包的结果、类型和端口标志（FrmCYMain.receivedata）：
    /// CheckData 返回值先直接比较，再 XOR P232_NO（串口终端帧）或 USB_NO（USB 记录）后比较。
    /// </summary>
    public class TsdkDLL
    {
        /// <summary>
        /// 包结果
        /// </summary>
        public enum PACKAGE_RESULT
        {
            /// <summary>
            /// 打开应答 FD FC FF
            /// </summary>
            Success = 0xFF
        }

        /// <summary>
        /// 包类型（命令字）
        /// </summary>
        public enum PACKAGE_TYPE
        {
            /// <summary>
            /// 扫描数据（命令 01）
            /// </summary>
            query = 0x01,
            /// <summary>
            /// 命令 02
            /// </summary>
            makesure = 0x02,
            /// <summary>
            /// USB 记录 01 LL 03
            /// </summary>
            returnflag = 0x03,
            /// <summary>
            /// 命令 04
            /// </summary>
            collect = 0x04,
            /// <summary>
            /// 对比条码（命令 0x11）
            /// </summary>
            digbarcode = 0x11,
            /// <summary>
            /// 对比批次（命令 0x12）
            /// </summary>
            digbatch = 0x12,
            /// <summary>
            /// 对比生产日期（命令 0x13）
            /// </summary>
            digproductdate = 0x13,
            /// <summary>
            /// 对比失效日期（命令 0x14）
            /// </summary>
            digexpiredate = 0x14
        }

        /// <summary>
        /// 端口标志（XOR 掩码）
        /// </summary>
        public enum PORT
        {
            /// <summary>
            /// 串口终端帧 FD FA：CheckData 返回 0x40^cmd
            /// </summary>
            P232_NO = 0x40,
            /// <summary>
            /// USB 记录 01 LL 03：CheckData 返回 0x80^03
            /// </summary>
            USB_NO = 0x80
        }
    }
}
