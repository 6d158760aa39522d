namespace Control.STK
{
    /// <summary>
    /// 快递单据标志
    /// </summary>
    public class ClsLandanixFlag
    {
        /// <summary>
        /// 快递单据类型（扫描记录的 nOrginType）；大于 Send 的已存记录按重复处理
        /// </summary>
        public enum ClsDeliveryBillType
        {
            /// <summary>
            /// 拣货打包
            /// </summary>
            Single = 0,
            /// <summary>
            /// 快递发货
            /// </summary>
            Send = 1,
            /// <summary>
            /// 快递取消
            /// </summary>
            Cancel = 2,
            /// <summary>
            /// 快递修改
            /// </summary>
            Update = 3
        }

        /// <summary>
        /// 本地保存结果（0 保存，1 重复，2 失败）
        /// </summary>
        public enum ClsScanInfoValueType
        {
            OK = 0,
            Repet = 1,
            Error = 2
        }
    }
}
