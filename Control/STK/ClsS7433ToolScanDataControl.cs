/*
 * Maps scan type codes to display names, and queries records scanned under code 1 (借出) whose
 * barcode has no code 2 (归还) scan under the same filters. update writes both names into a
 * ClsScanInfo. GetDiffQueryData builds SQL text from its filter arguments and runs it through
 * ClsGlobal.objTempDataConnect.
 */
using System;
using System.Data;
using Entity.STK;
using DBAccess.BRATANIA;
using System.Data.Common;

namespace Control.STK
{
    /// <summary>
    /// 移动扫描采集数据显示控制类
    /// </summary>
    public class ClsS7433ToolScanDataControl
    {
        /// <summary>
        /// 根据单据类型获取单据
        /// </summary>
        /// <param name="nOrginType">单据类型</param>
        /// <returns>返回单据类型</returns>
        public static string getJBLLTypeName(int nOrginType)
        {
            string strRetVal = String.Empty;
            // Codes 0 to 3 map to fixed names; any other code returns an empty string.
            switch (nOrginType)
            {
                case 0:
                    strRetVal = "Statistics";
                    break;
                case 1: strRetVal = "借出";
                    break;
                case 2: strRetVal = "归还";
                    break;
                case 3: strRetVal = "出库";
                    break;
                default:
                    break;
            }
            return strRetVal;
        }
        /// <summary>
        /// 根据单据类型获取子类型
        /// </summary>
        /// <param name="nOrginType">单据类型</param>
        /// <returns></returns>
        public static string getBillName(int nOrginType)
        {
            string strRetVal = String.Empty;
            // Same mapping as getJBLLTypeName except that code 0 gives "St".
            switch (nOrginType)
            {
                case 0:
                    strRetVal = "St";
                    break;
                case 1: strRetVal = "借出";
                    break;
                case 2: strRetVal = "归还";
                    break;
                case 3: strRetVal = "出库";
                    break;
                default:
                    break;
            }
            return strRetVal;
        }

        /// <summary>
        /// 根据类型更新全局定义的单据名称
        /// </summary>
        /// <param name="Aobj">移动扫描数据</param>
        public static void update(ClsScanInfo Aobj)
        {
            // Both names derive only from nOrginType, so call this after setting it; an unknown
            // code blanks both.
            Aobj.nType = getJBLLTypeName(Aobj.nOrginType);
            Aobj.nSubType = getBillName(Aobj.nOrginType);

        }
        /// <summary>
        /// 查询出库与入库的交叉值
        /// </summary>
        /// <param name="strFrom">起始时间</param>
        /// <param name="strTo">截止时间</param>
        /// <param name="strBarcode">条码字符</param>
        /// <param name="strbatch">批号</param>
        /// <param name="strOPer">人员代码</param>
        /// <param name="strBillno">单据号码</param>
        /// <param name="strStock">仓库代码</param>
        /// <param name="isAccurate">是否精确查询</param>
        /// <returns>返回DataTable数据表</returns>
        public static DataTable GetDiffQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer, string strBillno, string strStock, bool isAccurate)
        {
            //步骤1：在出库单
            string strCaluate = "select * from ScanInfo "
                        + " where nOrginType =1 ";
            // One filter string serves both the outer code-1 query and the code-2 subquery, so a
            // barcode is excluded only by a code-2 scan that matches the same barcode, stock and
            // date filters.
            string strCondition = string.Empty;

            // An empty or "*" barcode applies no filter. isAccurate chooses exact equality or a
            // contains match, so "A12" becomes the pattern %A12%.
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    strCondition += " and cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim());
                }
                else
                {
                    strCondition += " and cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%");
                }
            }
           
            // The stock argument is compared with cSelfID; "*" disables it.
            if (!strStock.Equals("*"))
            {
                strCondition += " and cSelfID = " + ClsCommon.GetSqlString(strStock.Trim());
            }
            // The start date gets " 00:00:00" appended and the end date " 23:59:59", so both
            // boundary days are included whole.
            if (!strFrom.Equals("*"))
            {
                strCondition += " and dtReceive>=(" + ClsCommon.GetSqlString(strFrom + " 00:00:00") + ")";
            }
            if (!strTo.Equals("*"))
            {
                strCondition += " and dtReceive<=(" + ClsCommon.GetSqlString(strTo + " 23:59:59") + ")";
            }
            // NOT IN over the distinct code-2 barcodes removes every code-1 row whose barcode has
            // at least one matching code-2 row.
            strCaluate = strCaluate + strCondition + " and cBarcode not in (select distinct cBarcode from ScanInfo where nOrginType =2 " + strCondition + " )";

            // Wraps the filtered rows in derived table a and renames each column without its type
            // prefix; these are the names ExportText reads, such as SelfID, goodsname, SumAmount
            // and Amount.
            strCaluate
                = " SELECT ID AS FID, "
                + "     nOrginType AS OrginType, "
                + "     nType AS Type, "
                + "     nSubType AS SubType, "
                + "     cSelfID AS SelfID, "
                + "     cBarcode AS Barcode, "
                + "     cbatch AS batch, "
                + "     cScanner AS Scanner, "
                + "     nAmount AS Amount, "
                + "     nPrice AS Price, "
                + "     dtReceive AS Receive, "
                + "     cOPTime AS OPTime, "
                + "     nChannel AS Channel, "
                + "     nPort AS Port, "
                + "     cBill AS Bill, "
                + "     cProductDate AS ProductDate, "
                + "     cExpireDate AS ExpireDate, "
                + "     cMachineNo AS MachineNo, "
                + "     cComrade AS Comrade, "
                + "     cOperator AS Operator, "
                + "     cStock AS Stock, "
                + "     cComradeName AS ComradeName, "
                + "     cOperatorName AS OperatorName, "
                + "     cStockName AS StockName, "
                + "     cRemark1 AS Remark1, "
                + "     cRemark2 AS Remark2, "
                + "     cRemark3 AS Remark3, "
                + "     cQbarcode AS Qbarcode, "
                + "     cgoodsname AS goodsname, "
                + "     cspec AS spec, "
                + "     cunits AS units, "
                + "     nSumAmount AS SumAmount, "
                + "     bUseFlag AS UseFlag, "
                + "     bUpdateFlag AS UpdateFlag "
                + " from ( " + strCaluate + ") a ";
            // Sorts by the derived table's original column names, which ORDER BY can still refer
            // to although the select list renames them.
            strCaluate += "  order by nType,cSelfID,cBarcode ";

            return ClsGlobal.objTempDataConnect.DataQuery(strCaluate); 
        }
    }
}
