using System;

namespace Entity.STK
{
    /// <summary>
    /// 商品资料（Goods 表的一行）
    /// </summary>
    public class ClsGoodsInfo
    {
        /// <summary>
        /// 编号
        /// </summary>
        public string cID = "";

        /// <summary>
        /// 货号
        /// </summary>
        public string cgoodsID = "";

        /// <summary>
        /// 条码
        /// </summary>
        public string cbarcode = "";

        /// <summary>
        /// 批号
        /// </summary>
        public string cBatch = "";

        /// <summary>
        /// 品名
        /// </summary>
        public string cgoodsname = "";

        /// <summary>
        /// 规格
        /// </summary>
        public string cspec = "";

        /// <summary>
        /// 单位
        /// </summary>
        public string cunits = "";

        /// <summary>
        /// 进价
        /// </summary>
        public double finprice = 0;

        /// <summary>
        /// 售价1
        /// </summary>
        public double foutprice_1 = 0;

        /// <summary>
        /// 售价2
        /// </summary>
        public double foutprice_2 = 0;

        /// <summary>
        /// 数量
        /// </summary>
        public double famount = 0;

        /// <summary>
        /// 备注
        /// </summary>
        public string cRemark = "";
    }
}
