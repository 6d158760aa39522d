namespace Control.DORREVIK
{
    /// <summary>
    /// 扫描记录的业务类型范围（ClsASSETScanDataControl.getTypeName 的 0–5）
    /// </summary>
    public enum enum_DataType
    {
        /// <summary>
        /// 无单收货
        /// </summary>
        INPUT_NONE = 0,
        /// <summary>
        /// 价签收集
        /// </summary>
        INPUT_FACTORY = 5
    }
}
