/*
 * Maps a scan record's numeric type to a display name and a two-letter bill code, and marks
 * records through bUseFlag. update rewrites a ClsScanInfo in memory: it copies cBill to cRemark3
 * and sets the flag to 'N' for type 5 and 'X' for every other type. updateScanInfoEnd later resets
 * matching ScanInfo rows in the database to 'N'.
 */
using System;
using Entity.STK;
using DBAccess.BRATANIA;

namespace Control.STK
{
    /// <summary>
    /// Maps scan record types to the names and bill codes used by the EVMETOR intermediate files.
    /// </summary>
    public class ClsEVMETORScanDataControl
    {
        /// <summary>
        /// 获取系統中间档 转换后数据变量
        /// </summary>
        /// <param name="nOrginType"></param>
        /// <returns></returns>
        public static string getEvmetorTypeName(int nOrginType)
        {
            string typeName = string.Empty;

            // Six types, 0 to 5, have names, and any other value leaves the result empty.
            switch (nOrginType)
            {
                case 0:     //采购-收货
                    typeName = "采购收货";
                    break;
                case 1:     //批发-出库
                    typeName = "批发出库";
                    break;
                case 2:     //商品-盘点
                    typeName = "商品盘点";
                    break;
                case 3:     //采购-退货
                    typeName = "采购退货";
                    break;
                case 4:     //配送-出库
                    typeName = "配送出库";
                    break;
                case 5:     //标签收集
                    typeName = "价签收集";
                    break;
            }

            return typeName;
        }

        /// <summary>
        /// 获取系统中间档 转换后数据单据类型编号
        /// </summary>
        /// <param name="nOrginType"></param>
        /// <returns></returns>
        public static string getEvmetorBillName(int nOrginType)
        {
            string typeName = string.Empty;

            // Uses the same type numbers as getEvmetorTypeName, so a record's name and code stay
            // paired. Any value outside 0 to 5 gives an empty code.
            switch (nOrginType)
            {
                case 0:     //采购-收货
                    typeName = "PI";
                    break;
                case 1:     //批发-出库
                    typeName = "SO";
                    break;
                case 2:     //商品-盘点
                    typeName = "CR";
                    break;
                case 3:     //采购-退货
                    typeName = "RO";
                    break;
                case 4:     //配送-出库
                    typeName = "MO";
                    break;
                case 5:     //标签收集
                    typeName = "TP";
                    break;
            }

            return typeName;
        }

        public static void update(ClsScanInfo Aobj)
        {
            Aobj.cRemark3 = Aobj.cBill;

            Aobj.nType = getEvmetorTypeName(Aobj.nOrginType);
            Aobj.nSubType = getEvmetorBillName(Aobj.nOrginType);

            if (Aobj.nOrginType == 5) //标签收集标记
            {
                Aobj.bUseFlag = "N";

            }
            else
            {
                Aobj.bUseFlag = "X";
            }
        }

        public static int updateScanInfoEnd(ClsScanInfo Aobj)
        {
            string SQL = string.Empty;

            try
            {
                // The where 1=1 lets every real condition start with "and". Rows are matched by
                // bill, original type and the flag Aobj currently holds, so this must run after
                // update has set bUseFlag. For a type 0 record it resets rows marked 'X' to 'N'.
                // For type 5 the flag is already 'N', so nothing changes. Returns 0 on success and
                // 2 after logging the error and the SQL.
                SQL = "update  ScanInfo set bUseFlag='N'  where 1=1 "
                    + " and cBill = " + ClsCommon.GetSqlString(Aobj.cBill)
                    + " and nOrginType ="+ClsCommon.GetSqlString(Aobj.nOrginType)
                    + " and bUseFlag = " + ClsCommon.GetSqlString(Aobj.bUseFlag);
                ClsGlobal.objTempDataConnect.DataExecute(SQL);
            }
            catch (Exception err)
            {
                Boundary.EAI.ClsFormInfo.LogError(err);
                Boundary.EAI.ClsFormInfo.LogInfo(SQL);

                return 2;
            }
            return 0;
        }
    }
}
