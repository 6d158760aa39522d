namespace Control.STK
{
    /// <summary>
    /// 快递实时通讯的帧常量
    /// </summary>
    public class ClsCommunicateCommandHD
    {
        /// <summary>
        /// 记录包标志
        /// </summary>
        public const int nPackFlag_1 = 1;
        /// <summary>
        /// 应答帧头第 1 字节
        /// </summary>
        public const int CommandSuccess_1 = 0xFD;
        /// <summary>
        /// 应答帧头第 2 字节
        /// </summary>
        public const int CommandSuccess_2 = 0xFA;
        /// <summary>
        /// 应答第 4 字节：扫描数据命令 01（同 ClsRealTimeControl 的确认 FD FA ch 01）
        /// </summary>
        public const int CommandSuccess_3 = 0x01;
    }
}
