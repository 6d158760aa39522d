/*
 * Prepares scan records and writes requisition scans to the stock-application table. update fills
 * a record's bill remark, type label and use flag from its origin type. insertDB writes origin
 * type 4 scans as rows of pda_stockapplydtl and returns 0 on success or 2 on failure. The two name
 * helpers are pure lookups from an origin type code to a text label.
 */
using System;
using System.Windows.Forms;

using DBAccess.BRATANIA;
using Entity.STK;
using Boundary.EAI;

namespace Control.STK
{
    public class ClsHYDBScanDataControl
    {
        /// <summary>
        /// Maps origin types 0 to 5 to their labels. Any other value matches no case and returns an
        /// empty string.
        /// </summary>
        public static string getTypeName(int nOrginType)
        {
            string name = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    name = "无单收货";
                    break;
                case 1:
                    name = "按单收货";
                    break;
                case 2:
                    name = "盘点";
                    break;
                case 3:
                    name = "XX";
                    break;
                case 4:
                    name = "要货";
                    break;
                case 5:
                    name = "价签收集";
                    break;

            }
            return name; ;
        }

        /// <summary>
        /// Uses the same 0 to 5 range as getTypeName but returns a short bill-type code. Values
        /// outside that range give an empty string.
        /// </summary>
        public static string getBillName(int nOrginType)
        {
            string name = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    name = "PI";
                    break;
                case 1:
                    name = "SO";
                    break;
                case 2:
                    name = "CR";
                    break;
                case 3:
                    name = "RO";
                    break;
                case 4:
                    name = "MO";
                    break;
                case 5:
                    name = "TP";
                    break;


            }
            return name; ;
        }
        public static void update(ClsScanInfo Aobj)
        {
            Aobj.cRemark3 = Aobj.cBill;
            Aobj.nType = getTypeName(Aobj.nOrginType);
            // Price-tag scans (type 5) get flag N, which the export queries select as pending.
            // Every other type gets X, which those N-only queries skip.
            if (Aobj.nOrginType == 5)
            {
                //价签
                Aobj.bUseFlag = "N";

            }
            else
            {
                Aobj.bUseFlag = "X";

            }

        }
        public static int insertDB(ClsScanInfo Aobj)
        {
            string sql = String.Empty;
            try
            {
                switch (Aobj.nOrginType)
                {
                    case 4:
                        // Values follow the column list in order, so cBatch fills applysendmoney
                        // and cProductDate fills applyinmoney. nSerial is appended as written,
                        // without GetSqlString.
                        sql = "Insert into pda_stockapplydtl (Serial_number,goodsdept,gdsincode,applyamount,no,applysendmoney,applyinmoney) values(";
                        sql += ClsCommon.GetSqlString(Aobj.cBill) + ",";
                        sql += ClsCommon.GetSqlString(Aobj.cSelfID) + ",";
                        sql += ClsCommon.GetSqlString(Aobj.cBarcode) + ",";
                        sql += ClsCommon.GetSqlString(Aobj.nAmount) + ",";
                        sql += Aobj.nSerial + ",";
                        // A blank batch or date becomes "0" on the passed object itself, so the
                        // caller sees the change. A null value throws here and ends in the catch,
                        // which returns 2.
                        if (Aobj.cBatch.Length == 0)
                        {
                            Aobj.cBatch = "0";
                        }
                        sql += ClsCommon.GetSqlString(Aobj.cBatch) + ",";
                        if (Aobj.cProductDate.Length == 0)
                        {
                            Aobj.cProductDate = "0";
                        }
                        sql += ClsCommon.GetSqlString(Aobj.cProductDate) + ")";

                        if (ClsGlobal.objDataConnect.DataExecute(sql))
                        {
                            return 0;
                        }else
                            return 2;
                    // Every type other than 4 returns 0 without touching the database.
                    case 2:
                        return 0;
                    case 3:
                        break;

                }
                return 0;
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(sql);
                return 2;
            }
        }



    }
}
