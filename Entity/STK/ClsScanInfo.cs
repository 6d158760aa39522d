using System;

namespace Entity.STK
{
    /// <summary>
    /// 扫描数据（一条采集器记录）。
    /// 成员是字段而不是属性，因为解析方法以 ref 方式填写它们。
    /// </summary>
    public class ClsScanInfo
    {
        /// <summary>
        /// 端口（串口名或 "USB"）
        /// </summary>
        public string nPort = "";

        /// <summary>
        /// 条码
        /// </summary>
        public string cBarcode = "";

        /// <summary>
        /// 批号
        /// </summary>
        public string cBatch = "";

        /// <summary>
        /// 生产日期
        /// </summary>
        public string cProductDate = "";

        /// <summary>
        /// 有效期
        /// </summary>
        public string cExpireDate = "";

        /// <summary>
        /// 自编号（货号）
        /// </summary>
        public string cSelfID = "";

        /// <summary>
        /// 单据号
        /// </summary>
        public string cBill = "";

        /// <summary>
        /// 往来单位
        /// </summary>
        public string cComrade = "";

        /// <summary>
        /// 操作员
        /// </summary>
        public string cOperator = "";

        /// <summary>
        /// 仓库
        /// </summary>
        public string cStock = "";

        /// <summary>
        /// 采集器上的操作时间
        /// </summary>
        public string cOPTime = "";

        /// <summary>
        /// 机器号
        /// </summary>
        public string cMachineNo = "";

        /// <summary>
        /// 扫描人
        /// </summary>
        public string cScanner = "";

        /// <summary>
        /// 备注1
        /// </summary>
        public string cRemark1 = "";

        /// <summary>
        /// 备注2
        /// </summary>
        public string cRemark2 = "";

        /// <summary>
        /// 备注3
        /// </summary>
        public string cRemark3 = "";

        /// <summary>
        /// 类型名称
        /// </summary>
        public string nType = "";

        /// <summary>
        /// 子类型（单据类型名称）
        /// </summary>
        public string nSubType = "";

        /// <summary>
        /// 使用标志（"N" 未导出，"Y" 已处理）
        /// </summary>
        public string bUseFlag = "N";

        /// <summary>
        /// 原始类型（0 入库，1 出库，2 盘点，3 报损，4 补货 ...）
        /// </summary>
        public int nOrginType = 0;

        /// <summary>
        /// 通道号
        /// </summary>
        public int nChannel = 0;

        /// <summary>
        /// 开始标志
        /// </summary>
        public int nStartFlag = 0;

        /// <summary>
        /// 结束标志
        /// </summary>
        public int nEndFlag = 0;

        /// <summary>
        /// 记录流水号
        /// </summary>
        public uint nSerial = 0;

        /// <summary>
        /// 数量
        /// </summary>
        public double nAmount = 0;

        /// <summary>
        /// 价格
        /// </summary>
        public double nPrice = 0;

        /// <summary>
        /// 合计数量
        /// </summary>
        public double nSumAmount = 0;

        /// <summary>
        /// 接收时间
        /// </summary>
        public DateTime dtReceive = DateTime.Now;
    }
}
