namespace Control.DORREVIK
{
    /// <summary>
    /// 通讯常量
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// 命令类型
        /// </summary>
        public static class CommandType
        {
            /// <summary>
            /// SOLRILIN 查询请求的类型字节（请求帧第 5 字节），ClsBNRealTimeControl 按它选查询条件。
            /// 与 ClsCOMMonitorControl.DataType 的 FUNCTION_BAR、BATCH_BAR、UNDO_FUNCTION_BAR、
            /// HALFGOODS_DETAIL、BACKGOODS_DETAIL 取同一值。
            /// </summary>
            public enum DispensingMachine
            {
                /// <summary>
                /// 按条码取商品
                /// </summary>
                CMD_GETGOODBYBARCODE = 0x05,
                /// <summary>
                /// 按货位（cBatch）取商品
                /// </summary>
                CMD_GETGOODSBYROW = 0x06,
                /// <summary>
                /// 按商品编码取商品
                /// </summary>
                CMD_GETGOODBYGOODSID = 0x07,
                /// <summary>
                /// 按条码取库存
                /// </summary>
                CMD_GETSTOCKBYBARCODE = 0x08,
                /// <summary>
                /// 按商品编码取库存
                /// </summary>
                CMD_GETSTOCKBYGOODSID = 0x09
            }
        }
    }
}
